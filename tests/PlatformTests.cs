using System;
using System.Collections.Generic;
using NetworkCode;
using Steamworks;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    private static AchievementData Achievement(string name)
    {
        AchievementDefinition definition = ScriptableObject.CreateInstance<AchievementDefinition>();
        definition.name = name;
        AchievementData data = new AchievementData { definition = definition };
        Game.I.achievementsHandler.achievementDatas.Add(data);
        return data;
    }

    private static int SteamStat(StatisticType type)
    {
        SteamUserStats.GetStat(type.ToString(), out int value);
        return value;
    }

    [Fact]
    public void SteamComesUpWithTheGameAndStoresAnUnlock()
    {
        // Stats are reset first so values left by an earlier test do not leak in.
        SteamUserStats.ResetAllStats(true);
        List<string> stored = new List<string>();
        StartGame();
        Callback<UserAchievementStored_t>.Create(r => stored.Add(r.m_rgchAchievementName));

        Assert.True(PlatformManager.Initialized);
        Assert.Equal(Environment.UserName, PlatformManager.GetPersonaName());
        Assert.Equal(Environment.UserName, Game.I.playerGameDetails.personaName);
        Assert.Equal("english", PlatformManager.GetCurrentGameLanguage());
        Assert.False(PlatformManager.IsOnSteamDeck);
        Texture2D icon = PlatformManager.GetPlayerIcon();
        Assert.Equal(32, icon.width);
        // The red channel is compared to two decimal places.
        Assert.Equal(128 / 255f, icon.GetPixel(0, 31).r, 2);

        PlatformManager platform = PlatformManager.Instance;
        CSteamID me = SteamUser.GetSteamID();
        platform.SetInGameRichPresence("Elder", 12, "Hard");
        Assert.Equal("#Status_InGame", SteamFriends.GetFriendRichPresence(me, "steam_display"));
        Assert.Equal("12", SteamFriends.GetFriendRichPresence(me, "day"));
        platform.SetMainMenuRichPresence();
        Assert.Equal("#Status_AtMainMenu", SteamFriends.GetFriendRichPresence(me, "steam_display"));

        AchievementData data = Achievement("ACH_FIRST");
        // The unlock is stored only after further frames, which is when the stored callback fires.
        RunFrames(1);
        platform.UnlockAchievement(data);
        RunFrames(2);

        SteamUserStats.GetAchievement("ACH_FIRST", out bool achieved);
        Assert.True(achieved);
        Assert.Equal(new[] { "ACH_FIRST" }, stored);
    }

    [Fact]
    public void StatsAreReadFromSteamStoredAndReadAgainOnInvalidParam()
    {
        SteamUserStats.ResetAllStats(true);
        SteamUserStats.SetStat("N_DAYS_PASSED", 7);
        SteamUserStats.SetAchievement("ACH_DONE");
        StartGame();
        StatisticsHandler stats = Game.I.statisticsHandler;
        stats.Register(StatisticType.N_PIP_DEATHS, 2, true);
        AchievementData done = Achievement("ACH_DONE");
        AchievementData open = Achievement("ACH_OPEN");
        // While Game.Ready is false, stats and achievements are not read, so the flags stay unset.
        Game.Ready = false;
        RunFrames(2);
        Assert.False(done.alreadyComplete);
        Game.Ready = true;
        RunFrames(1);

        Assert.True(done.alreadyComplete);
        Assert.False(open.alreadyComplete);
        Assert.Equal(7, stats.GetValue(StatisticScope.Global, StatisticType.N_DAYS_PASSED));
        Assert.Equal(7, Game.I.PlayerProfileData.saveSystem.GetInt("stat_N_DAYS_PASSED"));
        // The value of 2 registered locally is replaced by the Steam read, which has no value for
        // this stat.
        Assert.Equal(0, stats.GetValue(StatisticScope.Global, StatisticType.N_PIP_DEATHS));

        stats.Increment(StatisticType.N_EVENTS_PREVENTED, 3);
        PlatformManager.Instance.RegisterStats();
        // An InvalidParam store result makes the handler read everything back from Steam on the
        // next frame. Steam's 1 then replaces the local 3, and the new achievement is picked up.
        SteamUserStats.NextStoreResult = EResult.k_EResultInvalidParam;
        RunFrames(1);
        Assert.Equal(3, SteamStat(StatisticType.N_EVENTS_PREVENTED));
        SteamUserStats.SetStat("N_EVENTS_PREVENTED", 1);
        SteamUserStats.SetAchievement("ACH_OPEN");
        RunFrames(1);
        Assert.Equal(1, stats.GetValue(StatisticScope.Global, StatisticType.N_EVENTS_PREVENTED));
        Assert.True(open.alreadyComplete);

        // The reset clears both achievements and stats on the Steam side.
        PlatformManager.Instance.ResetAllStats();
        SteamUserStats.GetAchievement("ACH_DONE", out bool achieved);
        Assert.False(achieved);
        Assert.Equal(0, SteamStat(StatisticType.N_DAYS_PASSED));
    }

    [Fact]
    public void NothingIsStoredWhileAchievementsAreOff()
    {
        SteamUserStats.ResetAllStats(true);
        // With achievements off, registering stats stores nothing on Steam.
        GConfig.I.EnableAchievements = false;
        StartGame();
        RunFrames(1);
        Game.I.statisticsHandler.Increment(StatisticType.N_DAYS_PASSED, 5);
        PlatformManager.Instance.RegisterStats();
        RunFrames(2);

        Assert.Equal(0, SteamStat(StatisticType.N_DAYS_PASSED));
    }

    [Fact]
    public void PostedScoreIsReadBackByFilter()
    {
        SteamUserStats.AddLeaderboardEntry(SteamScoreKeeper.LEADERBOARD_NAME, 1, 500);
        SteamUserStats.AddLeaderboardEntry(SteamScoreKeeper.LEADERBOARD_NAME, 2, 100);
        StartGame();
        IScoreKeeper keeper = PlatformManager.Instance.ScoreKeeper;
        HighscoreResult result = new HighscoreResult();

        // Posting and fetching run across frames, so no result is ready until frames have run.
        keeper.DoPostScore(new HighScore { score = 300 });
        keeper.DoGetScores(new HighscoreFilter { source = HighscoreSource.Global }, 10);
        Assert.False(keeper.TryRetrieveScores(result));
        RunFrames(2);
        Assert.True(keeper.TryRetrieveScores(result));
        // The posted 300 lands between the two seeded scores at rank 2, under the local user's
        // name.
        Assert.Equal(new[] { 500, 300, 100 }, result.scores.ConvertAll(s => s.score));
        Assert.Equal(2, result.scores[1].rank);
        Assert.Equal(Environment.UserName, result.scores[1].playerName);

        // A Personal fetch limited to 2 returns the top two entries.
        keeper.DoGetScores(new HighscoreFilter { source = HighscoreSource.Personal }, 2);
        RunFrames(1);
        Assert.True(keeper.TryRetrieveScores(result));
        Assert.Equal(new[] { 500, 300 }, result.scores.ConvertAll(s => s.score));
        Assert.False(keeper.FoundError);
    }

    [Fact]
    public void SteamOffOrShutDownLeavesThePlatformUninitialised()
    {
        StartGame();
        // Resetting the host shuts the platform down.
        Host.Reset();
        Assert.False(PlatformManager.Initialized);

        GConfig.I.enableSteam = false;
        StartGame();
        PlatformManager manager = Game.I.GetComponent<PlatformManager>();

        Assert.False(PlatformManager.Initialized);
        Assert.Null(Game.I.GetComponent<SteamAchievementsController>());
        // Without Steam the persona name falls back to "Player". Unlocks are not stored, and
        // posting a score sets FoundError.
        Assert.Equal("Player", Game.I.playerGameDetails.personaName);
        manager.UnlockAchievement(Achievement("ACH_OFF"));
        SteamUserStats.GetAchievement("ACH_OFF", out bool achieved);
        Assert.False(achieved);
        manager.Platform.ScoreKeeper.DoPostScore(new HighScore { score = 1 });
        Assert.True(manager.Platform.ScoreKeeper.FoundError);
    }

    [Fact]
    public void OfflinePlatformComesUpWithoutSteam()
    {
        GConfig.I.platformType = PlatformType.Fake;
        StartGame();

        Assert.True(PlatformManager.Initialized);
        // The offline platform reports "Player", English and a 1-pixel icon. Its score keeper
        // always reports an error.
        Assert.Equal(("Player", "english", 1), (PlatformManager.GetPersonaName(), PlatformManager.GetCurrentGameLanguage(), PlatformManager.GetPlayerIcon().width));
        Assert.Null(Game.I.GetComponent<SteamAchievementsController>());
        IScoreKeeper keeper = PlatformManager.Instance.ScoreKeeper;
        Assert.True(keeper.FoundError);
        Assert.False(keeper.TryRetrieveScores(new HighscoreResult()));
        Host.Reset();
        Assert.False(PlatformManager.Initialized);
    }
}

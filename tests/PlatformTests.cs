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
        Assert.Equal(128 / 255f, icon.GetPixel(0, 31).r, 2);

        PlatformManager platform = PlatformManager.Instance;
        CSteamID me = SteamUser.GetSteamID();
        platform.SetInGameRichPresence("Elder", 12, "Hard");
        Assert.Equal("#Status_InGame", SteamFriends.GetFriendRichPresence(me, "steam_display"));
        Assert.Equal("12", SteamFriends.GetFriendRichPresence(me, "day"));
        platform.SetMainMenuRichPresence();
        Assert.Equal("#Status_AtMainMenu", SteamFriends.GetFriendRichPresence(me, "steam_display"));

        AchievementData data = Achievement("ACH_FIRST");
        RunFrames(1);
        platform.UnlockAchievement(data);
        RunFrames(2);

        SteamUserStats.GetAchievement("ACH_FIRST", out bool achieved);
        Assert.True(achieved);
        Assert.Equal(new[] { "ACH_FIRST" }, stored);
    }
}

using System.Collections.Generic;
using Unity.Services.Analytics;
using Xunit;

public class AnalyticsTests : GameTest
{
    [Fact]
    public void EventsCarryTheGameplayKeysWhileSendingAndCollectionAreOn()
    {
        var service = (AnalyticsServiceStandIn)AnalyticsService.Instance;
        // Cleared first so that Assert.Single counts only this test's events.
        service.Events.Clear();
        OConfig.Instance.analyticsOptedIn = true;
        StartGame();
        Game.CurrentTurn = 12;
        Game.I.difficultyHandler.difficulty = DifficultyChoice.HARD;
        Game.I.difficultyHandler.masteryLevel = 2;

        // Only this send is recorded: sendAnalytics being off drops the next, the opt-out drops
        // the third.
        AnalyticsHelper.Send("game_won", new Dictionary<string, object> { { "score", 40 } });
        GConfig.I.sendAnalytics = false;
        AnalyticsHelper.Send("game_lost", new Dictionary<string, object>());
        GConfig.I.sendAnalytics = true;
        AnalyticsHelper.I.AnalyticsOptOut();
        AnalyticsHelper.Send("menu_opened", new Dictionary<string, object>());
        // CurrentTurn is static, so it is set back for later tests.
        Game.CurrentTurn = 0;

        var sent = Assert.Single(service.Events);
        Assert.Equal("game_won", sent.Key);
        // The added keys come from game state; HARD is sent as 3.
        Assert.Equal(new Dictionary<string, object> { { "score", 40 }, { "turn", 12 }, { "difficulty", 3 }, { "mastery", 2 },
            { "uniqueVersion", VersionChecker.GameUniqueVersion } }, sent.Value);
    }

    [Fact]
    public void CollectionStartsAndStopsInPairsAndTheChoiceIsKept()
    {
        OConfig.Instance.analyticsOptedIn = true;
        string log = CaptureTests.Log(() =>
        {
            StartGame();
            AnalyticsHelper.I.AnalyticsOptIn();
            AnalyticsHelper.I.OnQuit();
            AnalyticsHelper.I.OnQuit();
            Assert.True(OConfig.Instance.analyticsOptedIn);
            AnalyticsHelper.I.AnalyticsOptOut();
        });

        Assert.False(OConfig.Instance.analyticsOptedIn);
        Assert.Single(log.Split('\n'), line => line.Contains("data collection started"));
        Assert.Single(log.Split('\n'), line => line.Contains("data collection stopped"));
    }
}

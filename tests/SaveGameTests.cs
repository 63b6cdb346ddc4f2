using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveGameTests : GameTest
{
    /// <summary>
    /// Console output is captured so the round trip can be checked for the randomization error
    /// message.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter stdout = Console.Out;

    public SaveGameTests()
    {
        Console.SetOut(log);
    }

    public override void Dispose()
    {
        // Console output is restored before teardown so that later tests write to the real console
        // again.
        Console.SetOut(stdout);
        base.Dispose();
    }

    /// <summary>
    /// Starts the game with two scales, a resource, a second elder and a research container, and
    /// gives each part a state to save.
    /// </summary>
    private static (SaveGameData, ResourceType) StartWithState()
    {
        Game game = StartGame();
        for (int i = 0; i < 2; i++)
            game.scalesHandler.AllBalances.Add(new ScaleBalance { scale = ScriptableObject.CreateInstance<ScaleDefinition>() });
        ResourceType wood = ScriptableObject.CreateInstance<ResourceType>();
        wood.name = "wood";
        game.resourcesHandler.resourceContainers[wood] = new ResourcesContainer { resourceType = wood, amount = 5 };
        game.elderDefinitionHandler.elderDefinitions.Add(ScriptableObject.CreateInstance<ElderDefinition>());
        BuildingDefinition hut = ScriptableObject.CreateInstance<BuildingDefinition>();
        hut.neededResearchPoints = 3;
        game.researchHandler.containers.Add(new BuildingResearchContainer(4, hut));
        SaveGameData data = new SaveGameData();
        // The state below is set after Initialise, and it is what must come back after saving and
        // loading.
        data.Initialise(game);

        game.scalesHandler.AllBalances[0].saveData.balance = 7;
        game.scalesHandler.SetScaleEffectedByEvent(game.scalesHandler.AllBalances[1].scale, true);
        game.scalesHandler.ForceScenarioIndex(2);
        // Container 4 is chosen by definition ID. Key 5 has no container and keeps a bare index,
        // which must also survive.
        game.researchHandler.containerSelectionChoices_DefID[4] = hut.ID;
        game.researchHandler.containerSelectionChoices[5] = 2;
        // Two creatures are spawned and one is destroyed, so exactly one, at (1, 2, 0), should
        // come back.
        game.creaturesHandler.Spawn().tr.position = new Vector3(1, 2, 0);
        UnityEngine.Object.Destroy(game.creaturesHandler.Spawn().gameObject);
        game.elderDefinitionHandler.currentElderIndex = 1;
        game.eventController.ApocalypseIsOn = true;
        game.playerGameDetails.saveData.saveVersion = 5;
        game.statisticsHandler.Increment(StatisticType.N_DAYS_PASSED, 4);
        game.WorldTransform.position = new Vector3(3, 4.5f, 0);
        Game.CurrentTurn = 9;
        // The phase is saved as INTRO, but after loading it is expected to be PLAY.
        game.phase = Game.GamePhase.INTRO;
        wood.SetEncountered();
        // Three draws move the random generator off its starting state, so the load has to restore
        // where it was.
        for (int i = 0; i < 3; i++)
            game.cRandom.Int(10);
        return (data, wood);
    }

    /// <summary>
    /// Runs a coroutine on the game, frame by frame, until it ends.
    /// </summary>
    private static void Run(IEnumerator routine)
    {
        bool done = false;
        Game.I.StartCoroutine(Then(routine, () => done = true));
        // The loop is capped at 100 frames so a stuck coroutine fails the test instead of hanging
        // it.
        for (int i = 0; i < 100 && !done; i++)
            Host.RunFrame();
        Assert.True(done);
    }

    private static IEnumerator Then(IEnumerator routine, Action end)
    {
        // Yielding the nested routine makes Unity run it to the end before the callback fires.
        yield return routine;
        end();
    }

    private static void AssertStateBack(ResourceType wood)
    {
        Game game = Game.I;
        Assert.Equal(5, SaveGameData.loadedSaveVersion);
        Assert.Equal(5, game.playerGameDetails.saveData.saveVersion);
        Assert.Equal(7, game.scalesHandler.AllBalances[0].saveData.balance);
        Assert.False(game.scalesHandler.ScaleWasAffectedByEvent(game.scalesHandler.AllBalances[0].scale));
        Assert.True(game.scalesHandler.ScaleWasAffectedByEvent(game.scalesHandler.AllBalances[1].scale));
        Assert.Equal(2, game.scalesHandler.chosenScenarioIndex);
        Assert.Equal(5, game.resourcesHandler.resourceContainers[wood].amount);
        Assert.Equal(new Vector3(1, 2, 0), Assert.Single(game.creaturesHandler.GetAllCreatures()).tr.position);
        Assert.Equal(1, game.elderDefinitionHandler.currentElderIndex);
        Assert.True(game.eventController.ApocalypseIsOn);
        Assert.Equal(9, Game.CurrentTurn);
        Assert.Equal(new Vector3(3, 4.5f, 0), game.WorldPosForSaving);
        Assert.Equal(new Vector3(3, 4.5f, 0), game.WorldPos);
        Assert.Equal(4, game.statisticsHandler.GetValue(StatisticScope.Game, StatisticType.N_DAYS_PASSED));
        Assert.True(wood.IsEncountered());
        Assert.Equal(2, game.researchHandler.containerSelectionChoices[5]);
        // The 3 points are the hut's neededResearchPoints, reached through the choice restored by
        // definition ID for container 4.
        Assert.Equal(3, game.researchHandler.CurrentPoints);
        Assert.Equal(Game.GamePhase.PLAY, game.phase);
    }

    [Fact]
    public void TestRoundTripGivesBackTheWholeGame()
    {
        (SaveGameData data, ResourceType wood) = StartWithState();

        Run(data.Test(Game.I));

        Assert.DoesNotContain("ERROR WITH RANDOMIZATION", log.ToString());
        AssertStateBack(wood);
        Assert.True(data.HasGameToLoad());
    }

    [Fact]
    public void NamedGameIsSavedLoadedDecryptedAndCopied()
    {
        (SaveGameData data, ResourceType wood) = StartWithState();
        ISaveSystem ss = Game.I.saveSystemGame;

        data.SaveNamedGame("x");
        // The file name is "game_", then the save name, then slot 0, then ".age".
        Assert.True(File.Exists(Path.Combine(dataPath, "game_x0.age")));
        Assert.True(data.HasNamedGame("x"));
        Assert.False(data.HasNamedGame("y"));
        // The state is changed after saving so the load has to restore each value rather than
        // leave it.
        Game.CurrentTurn = 1;
        Game.I.statisticsHandler.Increment(StatisticType.N_DAYS_PASSED, 1);
        Game.I.scalesHandler.AllBalances[0].saveData.balance = 0;
        Game.I.WorldTransform.position = Vector3.zero;
        data.Clear();
        Assert.False(wood.IsEncountered());

        Assert.True(data.LoadNamedGame("x"));
        RunFrames(1);
        AssertStateBack(wood);
        // Loading a named game switches the active save key back to the default "game0".
        Assert.Equal("game0", ss.ActualSaveKey);

        Assert.True(data.DecriptNamedGame("x"));
        Assert.Contains("\"random_seed\"", File.ReadAllText(Path.Combine(dataPath, "game_x0_decrypted.json")));
        data.Copy("x", "y");
        Assert.True(File.Exists(Path.Combine(dataPath, "y.age")));
        // An unknown name returns false and leaves the active key as it was.
        Assert.False(data.LoadNamedGame("z"));
        Assert.Equal("game0", ss.ActualSaveKey);
    }

    [Fact]
    public void HasGameToLoadFollowsSaveDeleteConfigAndLoad()
    {
        Game game = StartGame();
        SaveGameData data = new SaveGameData();
        data.Initialise(game);
        Assert.False(data.HasGameToLoad());

        game.playerGameDetails.saveData.saveVersion = 5;
        data.Save(game);
        // data.Save only fills the save system; the system's own Save writes the file that
        // HasGameToLoad looks for.
        game.saveSystemGame.Save();
        Assert.True(data.HasGameToLoad());
        PlayerProfileData profile = new PlayerProfileData();
        profile.Load();
        Assert.True(profile.HasGameToLoad(0));
        // The config switch overrides an existing save file.
        GConfig.I.enableLoading = false;
        Assert.False(data.HasGameToLoad());
        GConfig.I.enableLoading = true;

        game.playerGameDetails.saveData = new PlayerGameDetailsSaveData();
        Game.CurrentTurn = 3;
        // Only the player details come back; the turn keeps its unsaved value of 3.
        Run(data.LoadPlayerGameDetailsOnly(game));
        Assert.Equal(5, game.playerGameDetails.saveData.saveVersion);
        Assert.Equal(3, Game.CurrentTurn);

        Run(data.Delete());
        Assert.False(data.HasGameToLoad());
        Assert.False(game.saveSystemGame.ExistsFile());

        data.Save(game);
        game.saveSystemGame.Save();
        // With this setting, loading removes the save, so nothing is left to load afterwards.
        GConfig.I.deleteSaveWhenLoading = true;
        game.saveSystemGame.Load();
        Run(data.Load(game, default(Ref<bool>)));
        Assert.False(data.HasGameToLoad());
        Assert.False(data.CurrentlyLoading);
    }
}

using System.Collections;
using System.Collections.Generic;
using Cat.Localization;
using Prirorex.Saving;
using UnityEngine;

/// <summary>
/// Top level object that contains all the subobjects to save from GameController.
/// </summary>
public class SaveGameData : AbstractSaveData
{
    // Save game data
    private RandomData randomData;
    private PlayerGameDetailsData playerGameDetailsData;
    private GameControllerData gameControllerData;

    // Game definitions data
    public InGameDefinitionsData GameDefsData;

    // Saveable in-game elements
    private ScalesHandlerData scalesHandlerData;
    private MapControllerData mapControllerData;

    private EventControllerData eventControllerData;
    private BuildingHandlerData buildingHandlerData;
    private ResourcesHandlerData resourcesHandlerData;
    private ResearchHandlerData _researchHandlerData;
    private CreaturesHandlerData creaturesHandlerData;
    private ElderDefinitionHandlerData elderDefinitionHandlerData;

    public bool CurrentlyLoading;
    public static int loadedSaveVersion = 0;

    #region Initialise

    /// <summary>
    /// Initialise with a list of all relevant sub-data objects
    /// </summary>
    /// <param name="gameController"></param>
    public void Initialise(Game gameController)
    {
        randomData = new RandomData();
        playerGameDetailsData = new PlayerGameDetailsData();
        gameControllerData = new GameControllerData();
        GameDefsData = new InGameDefinitionsData();

        // When grid generation is skipped at Awake, no terrain slots are reserved.
        mapControllerData = new MapControllerData(Grid.SKIP_GRID_GENERATION_AT_AWAKE ? 0 : gameController.mapController.GetAllInnerTerrains().Count);
        scalesHandlerData = new ScalesHandlerData(gameController.scalesHandler.AllBalances.Count);
        eventControllerData = new EventControllerData();

        buildingHandlerData = new BuildingHandlerData();
        resourcesHandlerData = new ResourcesHandlerData();
        _researchHandlerData = new ResearchHandlerData();
        creaturesHandlerData = new CreaturesHandlerData();
        elderDefinitionHandlerData = new ElderDefinitionHandlerData();
    }

    #endregion Initialise

    #region Save

    /// <summary>
    /// Round-trip check: three random draws before a save and reload must equal three draws
    /// afterwards, which shows the random state and call count were restored.
    /// </summary>
    public IEnumerator Test(Game gameController)
    {
        Save(gameController);
        SS.Save();

        Debug.Log("BEFORE LOAD:");
        int rnd1 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {rnd1}");
        int rnd2 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {rnd2}");
        int rnd3 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {rnd3}");
        Debug.Log($"Random call count: {gameController.cRandom.CallCount}");

        // Let the game controller first clear
        yield return gameController.ClearGame();

        SS.Load();

        yield return Load(gameController, default(Ref<bool>));

        Debug.Log("AFTER LOAD:");
        int newRnd1 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {newRnd1}");
        int newRnd2 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {newRnd2}");
        int newRnd3 = gameController.cRandom.Int(10);
        Debug.Log($"Random value: {newRnd3}");
        Debug.Log($"Random call count: {gameController.cRandom.CallCount}");

        if (newRnd1 != rnd1 || newRnd2 != rnd2 || newRnd3 != rnd3)
            Debug.LogError("ERROR WITH RANDOMIZATION AFTER LOADING!");
    }

    /// <summary>
    /// Save the current variables of the GameController to the save system.
    /// </summary>
    public void Save(Game gameController, bool skipSaveProfile = false, bool skipPreSave = false)
    {
        // PreSave syncs creature positions and WorldPosForSaving, which the player details read,
        // so it runs before any SetValues.
        if (!skipPreSave)
            PreSave(); // Must be before PlayerGameDetailsData.SetValues as the are also based on this

        playerGameDetailsData.Connect(gameController.playerGameDetails);

        randomData.SetValues(gameController.cRandom);
        playerGameDetailsData.SetValues(gameController.playerGameDetails);
        gameControllerData.SetValues(gameController);
        scalesHandlerData.SetValues(gameController.scalesHandler);
        eventControllerData.SetValues(gameController.eventController);

        mapControllerData.SetValues(gameController.mapController);
        buildingHandlerData.SetValues(gameController.buildingsHandler);
        resourcesHandlerData.SetValues(gameController.resourcesHandler);
        _researchHandlerData.SetValues(gameController.researchHandler);
        creaturesHandlerData.SetValues(gameController.creaturesHandler);
        elderDefinitionHandlerData.SetValues(gameController.elderDefinitionHandler);

        // Write out all save data objects

        randomData.Save();
        playerGameDetailsData.Save();
        gameControllerData.Save();
        GameDefsData.Save();

        scalesHandlerData.Save();
        eventControllerData.Save();

        mapControllerData.Save();
        buildingHandlerData.Save();
        resourcesHandlerData.Save();
        _researchHandlerData.Save();
        creaturesHandlerData.Save();
        elderDefinitionHandlerData.Save();

        gameController.PlayerProfileData.SetProfilePlayTime(Game.I.playTimeHandler.ProfilePlayTime);
        // This marks the profile as having a resumable game. skipSaveProfile is passed through to
        // the profile.
        gameController.PlayerProfileData.SetHasGameToLoad(true, skipSaveProfile);

        Print("SAVED game " + gameController.saveSystemGame.ActualSaveKey);
    }

    public void Print(string prefix)
    {
        // Print
        string msg = "";
        msg += prefix + " SUCCESSFUL:";
        msg += string.Format("\n{0}", gameControllerData);
        msg += string.Format("\n\n{0}", randomData);
        msg += string.Format("\n\n{0}", eventControllerData);
        if (DConfig.I.savedStateVerbose)
            Debug.Log(msg);
    }

    public void TestPrintSavegame()
    {
        // For the json savegame, read it out
        (SS as JSONSaveSystem).TestReadJSON();
    }

    #endregion Save

    #region Load

    /// <summary>
    /// Load the last cached state into this GameController. Note that all objects have to be able to handle this themselves correctly.
    /// </summary>
    public IEnumerator LoadPlayerGameDetailsOnly(Game gameController)
    {
        CurrentlyLoading = true;

        // Create containers for the saved list
        playerGameDetailsData.Connect(gameController.playerGameDetails);

        // Load only reads into the data object. GetValues then applies the values to the live
        // object.
        playerGameDetailsData.Load(); // Note that this can not write directly to the object, as the layers are not properly created.
        playerGameDetailsData.GetValues(gameController.playerGameDetails); // Although the order is weird, this should know not to reactivate it.

        CurrentlyLoading = false;
        yield break;
    }

    /// <summary>
    /// Reading is split from applying: every data object loads first, then values are pushed in
    /// dependency order. loadCompleted is set only after post-load initialisation.
    /// </summary>
    public IEnumerator Load(Game gameController, Ref<bool> loadCompleted)
    {
        CurrentlyLoading = true;

        // Connect must come before Load for these three, because their loading depends on the live
        // controllers.
        mapControllerData.Connect(gameController.mapController);
        playerGameDetailsData.Connect(gameController.playerGameDetails);
        eventControllerData.Connect(gameController.eventController);

        randomData.Load();
        gameControllerData.Load();
        GameDefsData.Load();
        playerGameDetailsData.Load(); // Note that this can not write directly to the object, as the layers are not properly created.
        scalesHandlerData.Load();
        eventControllerData.Load();

        yield return mapControllerData.Load();
        buildingHandlerData.Load();
        resourcesHandlerData.Load();
        _researchHandlerData.Load();
        creaturesHandlerData.Load();
        elderDefinitionHandlerData.Load();

        // With this config flag set, the save stops counting as resumable once it is loaded.
        if (GConfig.I.deleteSaveWhenLoading)
            gameController.PlayerProfileData.SetHasGameToLoad(false, false);

        // Now propagate values
        randomData.GetValues(gameController.cRandom);
        playerGameDetailsData.GetValues(gameController.playerGameDetails);
        // Save the loaded save version
        loadedSaveVersion = gameController.playerGameDetails.saveData.saveVersion;
        Debug.LogError($"Loaded save version: {loadedSaveVersion}");
        elderDefinitionHandlerData.GetValues(gameController.elderDefinitionHandler); // Must be before gamecontrollerdata, as the buildings might try to load an elder eventually!
        gameControllerData.GetValues(gameController);
        scalesHandlerData.GetValues(gameController.scalesHandler);
        yield return eventControllerData.GetValues(gameController.eventController);

        yield return mapControllerData.GetValues(gameController.mapController);

        yield return buildingHandlerData.GetValues(gameController.buildingsHandler);
        resourcesHandlerData.GetValues(gameController.resourcesHandler);
        _researchHandlerData.GetValues(gameController.researchHandler);
        yield return creaturesHandlerData.GetValues(gameController.creaturesHandler, gameController.mapController, gameController.buildingsHandler);

        // Game-scope statistics are reloaded after all state is applied and before
        // InitialisePostLoad.
        gameController.statisticsHandler.LoadStatistics(StatisticScope.Game);

        yield return gameController.InitialisePostLoad();
        gameController.researchHandler.RefreshCurrentPoints(); // Must be in Game.I, as this also updates the certainty values

        Print("LOAD game " + gameController.saveSystemGame.ActualSaveKey);

        CurrentlyLoading = false;
        loadCompleted.Set(true);
    }

    private void CheckValues(Game gameController)
    {
        foreach (ResourcesContainer rc in gameController.resourcesHandler.resourceContainers.Values)
        {
            Debug.Log(rc);
        }
    }

    #endregion Load

    #region Check Loads

    /// <summary>
    /// Any exception from the profile is logged and treated as "no game to load".
    /// </summary>
    public bool HasGameToLoad(int slot = -1)
    {
        if (!GConfig.I.enableLoading)
            return false;

        try
        {
            return Game.I.PlayerProfileData.HasGameToLoad(slot);
        }
        catch (System.Exception)
        {
            Debug.LogError("Error when checking HasGameToLoad");
            return false;
        }
    }

    public IEnumerator Delete()
    {
        yield return Game.I.PlayerProfileData.SetHasGameToLoadCO(false, false);
        SS.Delete();
    }

    #endregion Check Loads

    #region Named Games

    /// <summary>
    /// Checks if a named game exists. E.g. exists: Games/game_testsave.bin...
    /// </summary>
    public bool HasNamedGame(string saveGameName)
    {
        // The save key is switched only for the existence check and then reset to "game". Later
        // saves go to the default slot.
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Switch to the named file
        saveSystem.ForceSaveKey($"game_{saveGameName}");
        bool exists = saveSystem.ExistsFile();
        saveSystem.ForceSaveKey("game");
        return exists;
    }

    /// <summary>
    /// Loads a named savegame. E.g. Games/game_testsave.bin...
    /// </summary>
    public bool LoadNamedGame(string saveGameName)
    {
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Switch to the named file
        string key = $"game_{saveGameName}";
        saveSystem.ForceSaveKey(key);
        bool exists = saveSystem.ExistsFile();
        if (exists)
        {
            Debug.LogWarning("Loading immediate savegame: " + key);
            // This must run while the named key is active. The key is reset to "game" once it
            // returns.
            Game.I.startGameController.LoadGame_Immediate(false);
        }
        else
            Debug.LogWarning("No savegame found: " + key);
        saveSystem.ForceSaveKey("game");
        return exists;
    }

    /// <summary>
    /// Loads a named savegame. E.g. Games/game_testsave.bin...
    /// </summary>
    public bool DecriptNamedGame(string saveGameName)
    {
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Switch to the named file
        string key = $"game_{saveGameName}";
        saveSystem.ForceSaveKey(key);
        bool exists = saveSystem.ExistsFile();
        if (exists)
        {
            Debug.LogWarning("Loading immediate savegame: " + key);
            // Same as LoadNamedGame, except LoadGame_Immediate is given true.
            Game.I.startGameController.LoadGame_Immediate(true);
        }
        else
            Debug.LogWarning("No savegame found: " + key);
        saveSystem.ForceSaveKey("game");
        return exists;
    }

    public void SaveNamedGame(string saveGameName)
    {
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Switch to the named file
        saveSystem.ForceSaveKey($"game_{saveGameName}");
        Save(Game.I);
        saveSystem.Save();
        saveSystem.ForceSaveKey("game");
    }

    /// <summary>
    /// Copies the named game to the file newName.
    /// </summary>
    public void Copy(string saveGameName, string newName)
    {
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Switch to the named file
        saveSystem.ForceSaveKey($"game_{saveGameName}");
        if (saveSystem.ExistsFile())
            saveSystem.CopyTo(newName);
        saveSystem.ForceSaveKey("game");
    }

    public void Clear()
    {
        GameDefsData.Clear();
    }

    public void PreSave()
    {
        // Creature positions are read from transforms, so stored positions match what is on screen
        // at save time.
        Game.I.WorldPosForSaving = Game.I.WorldPos;

        // Ensure all creatures know where they are in the map
        foreach (Creature crt in Game.I.creaturesHandler.GetAllCreatures())
        {
            if (crt == null)
            {
                Debug.LogError("Trying to save a null creature... skip");
                continue;
            }
            crt.SetPos(crt.tr.position, true);
        }
    }

    #endregion Named Games
}

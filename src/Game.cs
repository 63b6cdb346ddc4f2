using System.Collections;
using UnityEngine;
using NetworkCode;

/// <summary>
/// The start. On Awake it creates its handlers and save systems, adds and initialises the parts
/// it drives, loads the profile and sets Ready.
/// </summary>
public class Game : MonoSingleton<Game>
{
    public enum GamePhase
    {
        INTRO,
        PLAY
    }

    public static int CurrentTurn;
    public static bool Ready;

    public GamePhase phase;
    public bool FinishedPostAwake;
    public bool showingEvents;
    public bool inCutscene;
    public bool frontMenusShown = true;

    public ISaveSystem saveSystemGame;
    public PlayerProfileData PlayerProfileData;
    public PlayTimeHandler playTimeHandler;
    public StatisticsHandler statisticsHandler;
    public AchievementsHandler achievementsHandler;
    public DifficultyHandler difficultyHandler;
    public PlayerGameDetails playerGameDetails;
    public CRandom cRandom;
    public ResearchHandler researchHandler;
    public ElderDefinitionHandler elderDefinitionHandler;
    public ScalesHandler scalesHandler;
    public MapController mapController;
    public BuildingsHandler buildingsHandler;
    public ResourcesHandler resourcesHandler;
    public CreaturesHandler creaturesHandler;
    public EventController eventController;
    public StartGameController startGameController;
    public BuildingPlacementHandler BuildingPlacementHandler;
    public Grid grid;
    public TutorialController tutorialController;
    public LoadingMessage loadingMessage;
    public BugReportHandler bugReportHandler;
    public ToolTipPopUp toolTipPopUp;
    public ChoiceMessage choiceMessage;
    public CursorGui cursorGui;
    public PauseMenu pauseMenu;

    public Transform WorldTransform;
    public Camera MainCamera;
    public CameraResizer cameraResizer;
    public Vector3 WorldPosForSaving;
    public Vector3 WorldPos => WorldTransform.position;

    private HiResScreenShots screenShots;

    protected override void Awake()
    {
        base.Awake();
        // Cleared before any setup, so code polling Ready waits until the end of Awake.
        Ready = false;
        phase = GamePhase.INTRO;

        JSONSaveSystem gameSaveSystem = new JSONSaveSystem();
        gameSaveSystem.Initialise("game", 0, true, true);
        saveSystemGame = gameSaveSystem;
        PlayerProfileData = new PlayerProfileData();

        WorldTransform = new GameObject("World").transform;
        // Made before the resizer and the screenshot component, which both take this camera.
        MainCamera = new GameObject("Main Camera").AddComponent<Camera>();
        cameraResizer = new CameraResizer(MainCamera);
        screenShots = MainCamera.gameObject.AddComponent<HiResScreenShots>();
        // persistentDataPath stays writable on every platform, unlike the install folder.
        screenShots.SaveFolder = Application.persistentDataPath + "/Screenshots/";

        playTimeHandler = new PlayTimeHandler();
        statisticsHandler = new StatisticsHandler();
        achievementsHandler = new AchievementsHandler();
        difficultyHandler = new DifficultyHandler();
        playerGameDetails = new PlayerGameDetails();
        // Seeded from the tick count, so each launch differs; a load restores the saved seed
        // through RandomData.
        cRandom = new CRandom(System.Environment.TickCount);
        researchHandler = new ResearchHandler();
        elderDefinitionHandler = new ElderDefinitionHandler();
        scalesHandler = new ScalesHandler();
        mapController = new MapController();
        buildingsHandler = new BuildingsHandler();
        resourcesHandler = new ResourcesHandler();
        creaturesHandler = new CreaturesHandler();
        eventController = new EventController();
        startGameController = new StartGameController();
        grid = new Grid();
        // Needs grid made first, since its focus group is passed in.
        BuildingPlacementHandler = new BuildingPlacementHandler(grid.GridFocusGroup);
        tutorialController = new TutorialController();
        loadingMessage = new LoadingMessage();
        bugReportHandler = new BugReportHandler();
        toolTipPopUp = new ToolTipPopUp();
        choiceMessage = new ChoiceMessage();
        cursorGui = new CursorGui();
        pauseMenu = new PauseMenu();

        PlatformManager platformManager = gameObject.AddComponent<PlatformManager>();
        platformManager.PlatformType = GConfig.I.platformType;
        platformManager.Initialise();
        // Persona name is asked for only when the platform came up; otherwise it keeps its
        // default.
        if (PlatformManager.Initialized)
            playerGameDetails.personaName = PlatformManager.GetPersonaName();
        gameObject.AddComponent<StaticInput>();
        StaticInput.Initialise();
        WorldTransform.gameObject.AddComponent<CameraZoomer>().Initialise();
        AnalyticsHelper.I.SetupAnalytics();
        // Analytics setup runs either way; opting in happens only when the stored setting says so.
        if (OConfig.Instance.analyticsOptedIn)
            AnalyticsHelper.I.AnalyticsOptIn();

        PlayerProfileData.Load();
        // Copied after the profile loads, so Update adds onto the stored total rather than zero.
        playTimeHandler.ProfilePlayTime = PlayerProfileData.ProfilePlayTime;
        statisticsHandler.LoadStatistics(StatisticScope.Global);

        // Set last, so Ready being true means every handler above already exists.
        FinishedPostAwake = true;
        phase = GamePhase.PLAY;
        Ready = true;
        Debug.Log("[Game] Ready");
    }

    void Update()
    {
        // Time.deltaTime is scaled time, so a time scale of 0 stops the count; it grows in every
        // phase, events included.
        playTimeHandler.ProfilePlayTime += Time.deltaTime;

        if (GConfig.I.enableScreenshotKeys && StaticInput.InputDown(GameInput.takeScreenshot))
            screenShots.GrabScreenshot();
    }

    void OnDestroy()
    {
        // Cleared so static readers stop treating a destroyed game as ready.
        Ready = false;
    }

    /// <summary>
    /// Started means any phase but INTRO.
    /// </summary>
    public bool GameIsStarted() => phase != GamePhase.INTRO;
    public bool GameIsPlaying() => IsPlayTime();
    /// <summary>
    /// Play time excludes the time spent showing events.
    /// </summary>
    public bool IsPlayTime() => phase == GamePhase.PLAY && !showingEvents;
    public bool IsShowingEvents() => showingEvents;
    public bool IsInCutscene() => inCutscene;
    public bool IsPhase(GamePhase gamePhase) => phase == gamePhase;

    public void HideFrontMenus(bool animate, bool keepCursor)
    {
        // Only the flag changes and a line is logged; animate and keepCursor do not change the
        // result.
        frontMenusShown = false;
        Debug.Log("[Game] Front menus hidden");
    }

    public void ShowFrontMenus(bool animate)
    {
        frontMenusShown = true;
        Debug.Log("[Game] Front menus shown");
    }

    /// <summary>
    /// Takes the game back to an empty state, so a load can apply its values.
    /// </summary>
    public IEnumerator ClearGame()
    {
        CurrentTurn = 0;
        WorldPosForSaving = Vector3.zero;
        // A fresh seed here; RandomData puts the saved one back when a load follows.
        cRandom = new CRandom(System.Environment.TickCount);
        playerGameDetails.saveData = new PlayerGameDetailsSaveData();
        scalesHandler.Clear();
        researchHandler.containerSelectionChoices.Clear();
        researchHandler.containerSelectionChoices_DefID.Clear();
        resourcesHandler.Clear();
        // Creature objects vanish at frame end, but the list is empty at once.
        creaturesHandler.Clear();
        elderDefinitionHandler.currentElderIndex = 0;
        eventController.ApocalypseIsOn = false;
        // Only game-scope statistics are cleared; global ones survive.
        statisticsHandler.Clear(StatisticScope.Game);
        yield break;
    }

    public IEnumerator InitialisePostLoad()
    {
        // The world moves only here; loading sets just WorldPosForSaving.
        WorldTransform.position = WorldPosForSaving;
        phase = GamePhase.PLAY;
        FinishedPostAwake = true;
        yield break;
    }
}

#undef ENABLE_LOGS
#if (TRACE || DEBUG) && (!UNITY_EDITOR || ENABLE_LOGS) //for file-level Debug.Log() spam
#define ENABLE_LOGS
#else
#undef ENABLE_LOGS
#endif

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Steamworks;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Debug = Cat.Debug;

[SuppressMessage("ReSharper", "CheckNamespace")]
public class StaticInput : MonoBehaviour
{
    public static StaticInput I;

    public static bool ENABLE_NATIVE_CONTROLLER = true;
    public static InputSystem CurrentInputSystem = InputSystem.MouseAndKeyboard; //default
    public static bool AUTO_SWITCH_SYSTEM = true;

    private static List<IControllerUI> uis = new List<IControllerUI>();
    
    /// <summary>
    /// Reading from steam action layers is cringe and not really reliable, so we have to keep track by ourselves
    /// </summary>
    public enum ActionSetHandle
    {
        GameControls,
        MenuControls
    }

    public static ControllerType ControllerType
    {
        get
        {
            if (DetectSteamControllerConnected()) return ControllerType.Steam;
            return ControllerType.Xbox;
        }
    }

    public static void RegisterUI(IControllerUI ui)
    {
        uis.Add(ui);
    }


    // HACK: only for frames after switching, so our GetDigitalActionData does not see stale data
    public static int postSwitchFrameSkip = 0;

    public static bool ButtonMainDown => InputDown(GameInput.mainAction) || InputDown(GameInput.accept);
    public static bool ButtonMainUp => InputUp(GameInput.mainAction) || InputUp(GameInput.accept);

    public static bool ButtonSecondaryDown => InputDown(GameInput.secondaryAction);

    public static bool ButtonAnyDown => ButtonMainDown || ButtonSecondaryDown;

    public static bool AnyKeyOrButtonDown => lastFrameDownAny || Input.anyKeyDown || ButtonAnyDown;

    public static bool ActionShortcutJump => InputDown(GameInput.passTurn) || InputDown(GameInput.pause);
    public static bool ActionShortcutYes => ButtonMainDown;

    public static bool ResetEditorButton => Input.GetKeyDown(KeyCode.F10);
    

    // matches InputController enums
    public const int AXIS_START = 1000;
    public const int JOY_BTN_START = 330;
    public const int JOY_BTN_END = 339;
    public const int JOY_AXIS_START = 1000;
    public const int JOY_AXIS_END = 1011;
    public const int KEYS_END = 319;
    public const int MOUSE_ADDITIONAL_START = 1020;
    public const int END_ENUM = 1022;

    private void Start()
    {
        I = this;

        SwitchInputSystem(CurrentInputSystem);
    }

    private void Update()
    {
        if (postSwitchFrameSkip > 0)
        {
            postSwitchFrameSkip--;
            return;
        }

        InitSteamInput();

        isMouseMoving = (Input.mousePosition - lastMousePos).sqrMagnitude > GConfig.I.mouseMovementThreshold;
        lastMousePos = Input.mousePosition;

        if (AUTO_SWITCH_SYSTEM)
        {
            var initial = CurrentInputSystem;
            var system = initial;

            var mouseOn = DetectSharedKey(SharedKey.Mouse0, InputSystem.MouseAndKeyboard, down: true, ignoreSystem: true, ignoreSpecialFocus: true);
            mouseOn = mouseOn || DetectSharedKey(SharedKey.Mouse1, InputSystem.MouseAndKeyboard, down: true, ignoreSystem: true, ignoreSpecialFocus: true);
            mouseOn = mouseOn && UIUtils.MouseIsOnScreen;

            bool controllerOn = false;
            if (GConfig.I.EnableControllerSupport)
            {
                for (int i = 0; i < (int) GameInput.COUNT; i++)
                {
                    var gameInput = (GameInput) i;
                    var pressed = IsControllerButtonPressed(gameInput);
                    if (pressed)
                    {
                        controllerOn = true;
                        break;
                    }
                }
            }

            if (initial != InputSystem.Controller && controllerOn) system = InputSystem.Controller;

            if (initial != InputSystem.MouseAndKeyboard && mouseOn) system = InputSystem.MouseAndKeyboard;

            if (initial != system)
            {
                Debug.Log("Switching system to: " + system.ToString());
                SwitchInputSystem(system);

                postSwitchFrameSkip = 10;
            }
        }

        if (TConfig.I.DebugKeysEnabled)
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
                SteamInput.ShowBindingPanel(Controller1InputHandle);
            }
        }
    }

    public static bool BlockPostSwitch => postSwitchFrameSkip > 0;

    [NonSerialized] private bool init = false;

    private static bool isMouseMoving = false;
    private static Vector3 lastMousePos = Vector3.zero;

    public static ActionSetHandle CustomActionSetHandle;
    public static InputActionSetHandle_t CurrentActionSetHandle;
    
    public static InputActionSetHandle_t[] ActionSetHandles;
            
    public static Dictionary<GameInput, InputDigitalActionHandle_t> SteamDigitalActionHandles =
        new Dictionary<GameInput, InputDigitalActionHandle_t>();
    
    public static Dictionary<GameInput, InputAnalogActionHandle_t> SteamAnalogActionHandles =
        new Dictionary<GameInput, InputAnalogActionHandle_t>();
    
    public static InputHandle_t[] SteamInputHandles = new InputHandle_t[16];

    public void InitSteamInput()
    {
        if (!GConfig.I.EnableControllerSupport) return;
        if (!GConfig.I.enableSteam) return;
        if (init) return;

        init = true;

        ActionSetHandles = new InputActionSetHandle_t[2];
        for (int i = 0; i < ActionSetHandles.Length; i++)
        {
            ActionSetHandles[i] = SteamInput.GetActionSetHandle(((ActionSetHandle) i).ToString());
        }

        SwitchToActionSetHandle(ActionSetHandle.MenuControls);
    }

    public static InputActionSetHandle_t GetActionSetHandle(ActionSetHandle handle) => ActionSetHandles[(int) handle];

    public static void SwitchToActionSetHandle(ActionSetHandle handle)
    {
        CustomActionSetHandle = handle;

        if (!GConfig.I.EnableControllerSupport) return;
        if (!GConfig.I.enableSteam) return;

        var update = CurrentActionSetHandle != ActionSetHandles[(int) handle];
        
        SteamInput.ActivateActionSet(Controller1InputHandle, ActionSetHandles[(int) handle]);
        CurrentActionSetHandle = ActionSetHandles[(int) handle];

        if (DConfig.I.verboseInput)
        {
            Cat.Debug.LogError($"Active action set handle: {handle}");
        }

        if (update)
        {
            postSwitchFrameSkip = 10;
        }
    }

    private bool IsControllerButtonPressed(GameInput gameInput)
    {
        if (OConfig.Instance.enableNativeController)
        {
            var ncInput = _Input(gameInput, down: true, ignoreSpecialFocus: true, checkOnlyPressed: true, forceControllerCheck: true);
            if (ncInput)
            {
                return true;
            }
        }

        if (GConfig.I.enableSteam)
        {
            var steamInput = IsSteamPressed(gameInput);
            if (steamInput)
            {
                return true;
            }
        }

        return false;
    }

    public static InputDigitalActionHandle_t GetDigitalActionHandle(GameInput gameInput)
    {
        if (!SteamDigitalActionHandles.TryGetValue(gameInput, out var handle))
        {
            handle = SteamInput.GetDigitalActionHandle(gameInput.ToString());
            SteamDigitalActionHandles[gameInput] = handle;
        }

        return handle;
    }

    public static InputAnalogActionHandle_t GetAnalogActionHandle(GameInput gameInput)
    {
        if (!SteamAnalogActionHandles.TryGetValue(gameInput, out var handle))
        {
            handle = SteamInput.GetAnalogActionHandle(gameInput.ToString());
            SteamAnalogActionHandles[gameInput] = handle;
        }

        return handle;
    }

    private bool IsSteamPressed(GameInput gameInput)
    {
        var actionHandle = GetDigitalActionHandle(gameInput);
        var data = SteamInput.GetDigitalActionData(Controller1InputHandle, actionHandle);
        return data.bState == 1;
    }

    public static InputHandle_t Controller1InputHandle => SteamInputHandles.HasElements() ? SteamInputHandles[0] : default;

    public static bool DetectSteamControllerConnected()
    {
        try
        {
            if (!GConfig.I.enableSteam) return false;
            var size = SteamInput.GetConnectedControllers(SteamInputHandles);

            return size > 0;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool[] lastPressed = new bool[END_ENUM];

    private static bool[] checkingThisFrame = new bool[END_ENUM];

    private static bool[] lastFramePressedGame = new bool[(int) GameInput.COUNT];
    private static bool[] checkingThisFrameGame = new bool[(int) GameInput.COUNT];

    private static bool[] lastFrameUpGame = new bool[(int) GameInput.COUNT];
    private static bool[] lastFrameDownGame = new bool[(int) GameInput.COUNT];
    private static bool lastFrameDownAny;

    private static float[] defaultInputDualAxis = new float[2] {0, 0};

    private static string latestText = string.Empty;

    public bool SpecialFocusFlag = false;

    public static InputFocusGroupNonGeneric lastFocusGroup = null;

    public static bool[] pressedDirKeep = new bool[4];
    public static bool[] pressedDirDown = new bool[4];

    public static Stack<InputFocusGroupNonGeneric> PrevFocusStack = new Stack<InputFocusGroupNonGeneric>();

    private void LateUpdate()
    {
        FocusGroupStatics._actualInSpecialFocus = SpecialFocusFlag;

        for (int i = 0; i < END_ENUM; i++)
        {
            // we collect "down" and "up" cause we can detect it if we hold a button and then release,
            // previously the up would return false and never be released
            if (checkingThisFrame[i]) lastPressed[i] = DetectSharedKey((SharedKey) i, CurrentInputSystem);
            else lastPressed[i] = false;
            checkingThisFrame[i] = false;
        }

        lastFrameDownAny = false;

        for (int i = 0; i < (int) GameInput.COUNT; i++)
        {
            lastFrameDownGame[i] = false;
            lastFrameUpGame[i] = false;

            var before = lastFramePressedGame[i];
            lastFramePressedGame[i] = _Input((GameInput) i, ignoreSpecialFocus: true, checkOnlyPressed: true);

            var change = before != lastFramePressedGame[i];
            if (change)
            {
                lastFrameDownGame[i] = lastFramePressedGame[i];
                lastFrameUpGame[i] = !lastFramePressedGame[i];

                if (lastFrameDownGame[i]) lastFrameDownAny = true;

                if (DConfig.I.verboseInput)
                {
                    if (lastFrameDownGame[i])
                        Debug.LogError($"Input {(GameInput) i} was DOWN");
                    else
                        Debug.LogError($"Input {(GameInput) i} was UP");
                }
            }

            checkingThisFrameGame[i] = false;
        }

        float deadzone;

        float[] v = InputDualAxis(GameInput.AnalogMoveCursor_Joystick);
        deadzone = 0.2f;

        pressedDirDown[0] = false;
        if (v[0] > deadzone)
        {
            if (!pressedDirKeep[0]) pressedDirDown[0] = true;
            pressedDirKeep[0] = true;
        }
        else
            pressedDirKeep[0] = false;

        pressedDirDown[1] = false;
        if (v[0] < -deadzone)
        {
            if (!pressedDirKeep[1]) pressedDirDown[1] = true;
            pressedDirKeep[1] = true;
        }
        else
            pressedDirKeep[1] = false;

        pressedDirDown[2] = false;
        if (v[1] > deadzone)
        {
            if (!pressedDirKeep[2]) pressedDirDown[2] = true;
            pressedDirKeep[2] = true;
        }
        else
            pressedDirKeep[2] = false;

        pressedDirDown[3] = false;
        if (v[1] < -deadzone)
        {
            if (!pressedDirKeep[3]) pressedDirDown[3] = true;
            pressedDirKeep[3] = true;
        }
        else
            pressedDirKeep[3] = false;
    }

    public static void SwitchInputSystem(InputSystem inputSystem)
    {
        CurrentInputSystem = inputSystem;
        RefreshButtonGlyphs();

        Game.I.toolTipPopUp.RefreshTooltip();

        if (CurrentInputSystem == InputSystem.Controller)
        {
            if (lastFocusGroup == null && Game.I.IsPlayTime()) lastFocusGroup = Game.I.BuildingPlacementHandler.focusGroup;

            if (lastFocusGroup != null)
            {
                ForceInGameStartFocusOn(lastFocusGroup);
            }
        }
    }

    public static void RefreshButtonGlyphs()
    {
        foreach (var ui in uis)
        {
            ui.OnChangeInputSystem();
        }
    }

    public static bool IsMouseMoving() => isMouseMoving;
    public static bool IsMouseOnScreen()
    {
        if (OConfig.Instance.fullscreenMode == FullScreenMode.ExclusiveFullScreen && !Application.isEditor)
            return Application.isFocused;
        
        var s = new Rect(0, 0, Screen.width, Screen.height);
        return s.Contains(Input.mousePosition);
    }

    public static string GameInputToIcon(GameInput input) => KeyToIcon(Bindings[input].GetKey(CurrentInputSystem));

    public static bool InputKeep(GameInput input, bool ignoreSpecialFocus = false)
        => _Input(input, ignoreSpecialFocus: ignoreSpecialFocus);

    public static bool InputDown(GameInput input, bool ignoreSpecialFocus = false)
        => _Input(input, down: true, ignoreSpecialFocus: ignoreSpecialFocus);

    public static bool InputUp(GameInput input, bool ignoreSpecialFocus = false)
        => _Input(input, up: true, ignoreSpecialFocus: ignoreSpecialFocus);

    private static Dictionary<SharedKey, string> keyToAxis = new Dictionary<SharedKey, string>();

    private static float KeyToAxisValue(SharedKey key)
    {
        if (!keyToAxis.ContainsKey(key))
            keyToAxis[key] = key.ToString().Replace("Up", "V").Replace("Down", "V").Replace("Right", "H").Replace("Left", "H");

        var nameStr = keyToAxis[key];

        var result = 0f;
        if ((int) key - AXIS_START >= 0)
        {
            result = Input.GetAxisRaw(nameStr);
        }

        return result;
    }

    private static bool KeyToAxisPress(SharedKey key)
    {
        var mod = (int) key - AXIS_START;

        var result = KeyToAxisValue(key);

        if (mod % 2 == 1) result = -result;
        return result >= OConfig.Instance.inputSensitivity;
    }


    public static bool DetectSharedKey(SharedKey key, InputSystem inputSystemToCheck, bool down = false, bool up = false,
        bool ignoreSystem = false, bool ignoreSpecialFocus = false)
    {
        if (postSwitchFrameSkip > 0 && (down || up))
            return false;

        if (!Game.Ready)
            return false;
        if (BugReportUIManager.Instance.ToolPanel.IsOpen)
            return false;
        if (FocusGroupStatics.InSpecialFocus && !ignoreSpecialFocus)
            return false;
        if (!ignoreSystem && !IsForSystem(key, inputSystemToCheck))
            return false;

        if ((int) key >= AXIS_START)
        {
            try
            {
                bool result;

                var currPressed = KeyToAxisPress(key);

                if (down)
                    result = currPressed && !lastPressed[(int) key];
                else if (up)
                    result = !currPressed && lastPressed[(int) key];
                else
                    result = currPressed;

                checkingThisFrame[(int) key] = true;

                return result;
            }
            catch (Exception)
            {
            }
        }
        
        try
        {
            if (up)
                return Input.GetKeyUp((KeyCode)key);

            if (down)
                return Input.GetKeyDown((KeyCode)key);

            return Input.GetKey((KeyCode)key);
        }
        catch (Exception)
        {
            Debug.LogError("Something wrong with key " + key.ToString());
            return false;
        }
    }

    public static float InputAxis(GameInput input, bool useY = false)
    {
        if (CurrentInputSystem == InputSystem.Controller)
        {
            if (OConfig.Instance.enableNativeController)
            {
                if (Bindings.TryGetValue(input, out var binding))
                {
                    var axis = KeyToAxisValue(binding.GetKey(CurrentInputSystem));
                    if (axis != 0) return axis;
                }
            }

            try
            {
                if (GConfig.I.EnableControllerSupport && DetectSteamControllerConnected())
                {
                    var handle = Controller1InputHandle;
                    var actionHandle = GetAnalogActionHandle(input);
                    if (actionHandle.m_InputAnalogActionHandle > 0)
                    {
                        var data = SteamInput.GetAnalogActionData(handle, actionHandle);
                        return useY ? data.y : data.x;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        else
        {
            if (!Bindings.ContainsKey(input)) return 0f;
            return KeyToAxisValue(Bindings[input].GetKey(CurrentInputSystem));
        }

        return 0;
    }

    public static float[] InputDualAxis(GameInput input)
    {
        if (CurrentInputSystem == InputSystem.Controller)
        {
            if (Bindings.TryGetValue(input, out var binding))
            {
                switch (input)
                {
                    case GameInput.AnalogScroll_Joystick:
                        break;
                    case GameInput.AnalogMoveCursor_Joystick:
                        break;
                    case GameInput.AnalogMoveCursor_Mouse:
                        break;
                    case GameInput.AnalogCameraPan_Joystick:
                        break;
                    case GameInput.AnalogCameraPan_Mouse:
                        break;
                    case GameInput.AnalogCameraZoom:
                        break;
                }
                var axis = KeyToAxisValue(binding.GetKey(CurrentInputSystem));
                return new[] {axis, axis};
            }

            try
            {
                if (GConfig.I.EnableControllerSupport &&
                    GConfig.I.enableSteam &&
                    DetectSteamControllerConnected())
                {
                    var handle = Controller1InputHandle;
                    var actionHandle = GetAnalogActionHandle(input);
                    if (actionHandle.m_InputAnalogActionHandle > 0)
                    {
                        var data = SteamInput.GetAnalogActionData(handle, actionHandle);
                        return new[] {data.x, data.y};
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        return defaultInputDualAxis;
    }

    /// <summary>
    /// Main InputAction checker
    /// </summary>
    /// <param name="input">Input to check</param>
    /// <param name="down">Input start action in the same frame</param>
    /// <param name="up">Input end action in the same frame</param>
    /// <param name="ignoreSpecialFocus">Ignore special focus screens like choice messages/tutorial</param>
    /// <param name="checkOnlyPressed">\
    /// To check if any controller or keyboard key is pressed. 
    /// Intentionally do not fire during postSwitch</param>
    /// <param name="forceControllerCheck"></param>
    /// <returns></returns>
    private static bool _Input(
        GameInput input,
        bool down = false,
        bool up = false,
        bool ignoreSpecialFocus = false,
        bool checkOnlyPressed = false,
        bool forceControllerCheck = false
    )
    {
        if (Bindings == null)
            return false;

        var system = CurrentInputSystem;

        if (forceControllerCheck)
        {
            system = InputSystem.Controller;
        }
        
        if (system == InputSystem.Controller || forceControllerCheck)
        {
            try
            {
                //No native controller support for steamdeck users
                if (GConfig.I.EnableControllerSupport &&
                    GConfig.I.enableSteam &&
                    DetectSteamControllerConnected())
                {
                    var handle = Controller1InputHandle;
                    var actionHandle = GetDigitalActionHandle(input);

                    bool resultSteam = false;

                    bool pressed = false;
                    if (actionHandle.m_InputDigitalActionHandle > 0)
                    {
                        pressed = SteamInput.GetDigitalActionData(handle, actionHandle).bState == 1;
                        if (checkOnlyPressed)
                        {
                            return pressed;
                        }

                        if (down)
                            resultSteam = lastFrameDownGame[(int) input];
                        else if (up)
                            resultSteam = lastFrameUpGame[(int) input];
                        else
                            resultSteam = pressed;

                        checkingThisFrameGame[(int) input] = true;
                    }

                    if (resultSteam) return resultSteam;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            if (!DetectSteamControllerConnected())
            {
                if (!Bindings.ContainsKey(input)) return false;

                var controllerKey = Bindings[input].GetKey(system);
                if (forceControllerCheck && !IsForSystem(controllerKey, InputSystem.Controller)) return false;
                
                bool result = false;

                bool pressed;
                pressed = DetectSharedKey(controllerKey, system, ignoreSpecialFocus: ignoreSpecialFocus);

                if (checkOnlyPressed)
                {
                    if (DConfig.I.verboseInput)
                    {
                        if (pressed) Debug.LogError($"[Native Controller] Pressed '{input}' (physical key '{controllerKey}')");
                    }
                    return pressed;
                }
                
                if (down)
                    result = lastFrameDownGame[(int) input];
                else if (up)
                    result = lastFrameUpGame[(int) input];
                else
                    result = pressed;

                checkingThisFrameGame[(int) input] = true;

                if (result)
                {
                    if (DConfig.I.verboseInput) Debug.LogError($"[Native Controller] Triggered input '{input}' (physical key '{controllerKey}')");
                    return result;
                }
            }
        }
        else
        {
            if (!Bindings.ContainsKey(input)) return false;
            return DetectSharedKey(Bindings[input].GetKey(system), system, down, up, ignoreSpecialFocus: ignoreSpecialFocus);
        }

        return false;
    }


    public static void CheckFocusChange(GameInput gameAction, InputFocusGroupNonGeneric group, MonoBehaviour btn = null)
    {
        if (!Game.Ready || !Game.I.FinishedPostAwake) return;

        if (!Game.I.GameIsPlaying()) return;

        if (Game.I.BuildingPlacementHandler.focusGroup.enabled && InputDown(gameAction))
        {
            if (btn != null)
            {
                ForceInGameStartFocusOn(group, btn);
                return;
            }

            ForceInGameStartFocusOn(group);
            return;
        }

        if (group.enabled && InputDown(GameInput.back))
        {
            ForceInGameStopFocusOn(group);
        }
    }

    public static void CheckFocusChange_EvenOnMenus<T>(GameInput gameAction, InputFocusGroupNonGeneric group, T btn = null)
        where T : MonoBehaviour
    {
        if (!Game.Ready || !Game.I.FinishedPostAwake) return;

        if (InputDown(gameAction))
        {
            Debug.LogError("CURRENT HIGHEST OPEN: " + InputEnabler.Instance.CurrentOpenHighestLayer());
        }

        var canOpenMenus = InputEnabler.Instance.CanInteract(InputEnabler.InputLayer.GAME) || 
                           Game.I.choiceMessage.FocusGroupRef.reference == FocusGroupStatics.CurrentlyFocused;
        if (canOpenMenus)
        {
            if (InputDown(gameAction))
            {
                AddToStackAndFocus(group, btn);
                return;
            }
        }

        if (group.enabled && InputDown(GameInput.back))
        {
            if (!RevertToLastInStack())
            {
                ForceInGameStopFocusOn(group);
            }
        }
    }

    public static void ForceInGameStartFocusOn<T>(Component c, T btn = null)
        where T : MonoBehaviour =>
        ForceInGameStartFocusOn(c.GetComponentInChildren<InputFocusGroup<T>>(), btn);

    public static void ForceInGameStartFocusOn<T>(InputFocusGroup<T> group, T btn = null)
        where T : MonoBehaviour
    {
        Game.I.cursorGui.hiddenForController = false;
        Game.I.cursorGui.Show();
        
        if (DConfig.I.verboseInput) Debug.LogError("FORCE IN GAME START FOCUS ON " + group.name, group.gameObject);
        if (IsInPlayMode)
        {
            Game.I.BuildingPlacementHandler.focusGroup.StopFocusing();
        }

        group.StartFocusing(btn);
    }


    public static void ForceInGameStartFocusOn(InputFocusGroupNonGeneric group)
    {
        Game.I.cursorGui.hiddenForController = false;
        Game.I.cursorGui.Show();
        
        if (DConfig.I.verboseInput) Debug.LogError("FORCE IN GAME START FOCUS ON " + group.name, group.gameObject);
        if (IsInPlayMode)
        {
            Game.I.BuildingPlacementHandler.focusGroup.StopFocusing();
        }

        group.StartFocusing();
    }

    public static void ForceInGameStopFocusOn(Component c) => ForceInGameStopFocusOn(c.GetComponent<InputFocusGroupNonGeneric>());

    public static void ForceInGameStopFocusOn(InputFocusGroupNonGeneric group)
    {
        group.StopFocusing();
        if (IsInPlayMode)
        {
            if (Game.I.pauseMenu.IsOpen)
            {
                ForceInGameStartFocusOn(Game.I.pauseMenu.FocusGroupRef.reference);
            }
            else
            {
                Game.I.BuildingPlacementHandler.Focus(null);
            }
        }
        else
        {
            var options = UIManager.BaseMenu;
            if (options != null)
            {
                var otherGroup = options.FocusGroupRef.reference;
                if (otherGroup != group && otherGroup != null)
                {
                    ForceInGameStartFocusOn(otherGroup);
                }
            }
        }
    }

    public static void StopAllFocus()
    {   
        foreach (InputFocusGroupNonGeneric group in FocusGroupStatics.AllGroups)
        {
            group.StopFocusing();
        }
        Game.I.cursorGui.hiddenForController = true;
    }

    private static bool IsInPlayMode => !Game.I.IsPhase(Game.GamePhase.INTRO);

    public static bool IsFocusingOnGrid => CurrentInputSystem == InputSystem.MouseAndKeyboard ||
                                           (Game.Ready
                                           && Game.I.BuildingPlacementHandler != null
                                           && Game.I.BuildingPlacementHandler.focusGroup != null
                                           && Game.I.BuildingPlacementHandler.focusGroup.enabled);

    public static void Initialise()
    {
        Bindings = new Dictionary<GameInput, KeyBinding>();
        LoadDefaultBindings();
    }

    private static bool resetDefaultKeyboard;
    private static bool resetDefaultController;

    public static Dictionary<GameInput, KeyBinding> Bindings;

    public static void LoadDefaultBindings(bool keyboard = true, bool controller = true)
    {
        resetDefaultKeyboard = keyboard;
        resetDefaultController = controller;

        InitBindings(GameInput.accept, SharedKey.Return, SharedKey.JoystickButton0, ActionSetHandle.GameControls);
        InitBindings(GameInput.back, SharedKey.Escape, SharedKey.JoystickButton1, ActionSetHandle.GameControls);
        InitBindings(GameInput.passTurn, SharedKey.Space, SharedKey.JoystickButton3, ActionSetHandle.GameControls);
        InitBindings(GameInput.pause, SharedKey.Escape, SharedKey.JoystickButton7, ActionSetHandle.GameControls);

        InitBindings(GameInput.focusCommonMenu, SharedKey.None, SharedKey.JoystickButton6, ActionSetHandle.GameControls);

        InitBindings(GameInput.moveUp, SharedKey.None, SharedKey.LStickUp, ActionSetHandle.MenuControls);
        InitBindings(GameInput.moveDown, SharedKey.None, SharedKey.LStickDown, ActionSetHandle.MenuControls);
        InitBindings(GameInput.moveRight, SharedKey.None, SharedKey.LStickRight, ActionSetHandle.MenuControls);
        InitBindings(GameInput.moveLeft, SharedKey.None, SharedKey.LStickLeft, ActionSetHandle.MenuControls);

        InitBindings(GameInput.mainAction, SharedKey.Mouse0, SharedKey.JoystickButton0, ActionSetHandle.GameControls);
        InitBindings(GameInput.secondaryAction, SharedKey.Mouse1, SharedKey.JoystickButton2, ActionSetHandle.GameControls);

        InitBindings(GameInput.focusDomains, SharedKey.None, SharedKey.CrossUp, ActionSetHandle.GameControls);
        InitBindings(GameInput.focusResources, SharedKey.None, SharedKey.CrossLeft, ActionSetHandle.GameControls);
        InitBindings(GameInput.focusPips, SharedKey.None, SharedKey.CrossRight, ActionSetHandle.GameControls);

        InitBindings(GameInput.openResearch, SharedKey.E, SharedKey.JoystickButton5, ActionSetHandle.GameControls);
        InitBindings(GameInput.openBuildingMenuLast, SharedKey.None, SharedKey.CrossDown, ActionSetHandle.GameControls);

        InitBindings(GameInput.openProphecy, SharedKey.P, SharedKey.JoystickButton8, ActionSetHandle.GameControls);
        InitBindings(GameInput.openMemories, SharedKey.M, SharedKey.None, ActionSetHandle.GameControls);
        InitBindings(GameInput.openBoons, SharedKey.O, SharedKey.JoystickButton9, ActionSetHandle.GameControls);

        InitBindings(GameInput.cameraZoomIn, SharedKey.ScrollWheelUp, SharedKey.TriggerRUp, ActionSetHandle.GameControls);
        InitBindings(GameInput.cameraZoomOut, SharedKey.ScrollWheelDown, SharedKey.TriggerLUp, ActionSetHandle.GameControls);

        InitBindings(GameInput.cameraUp, SharedKey.W, SharedKey.RStickUp, ActionSetHandle.GameControls);
        InitBindings(GameInput.cameraDown, SharedKey.S, SharedKey.RStickDown, ActionSetHandle.GameControls);
        InitBindings(GameInput.cameraRight, SharedKey.D, SharedKey.RStickRight, ActionSetHandle.GameControls);
        InitBindings(GameInput.cameraLeft, SharedKey.A, SharedKey.RStickLeft, ActionSetHandle.GameControls);
        InitBindings(GameInput.cameraPan, SharedKey.Mouse1, SharedKey.None, ActionSetHandle.GameControls);

        InitBindings(GameInput.shift, SharedKey.LeftShift, SharedKey.None, ActionSetHandle.GameControls);
        InitBindings(GameInput.ctrl, SharedKey.LeftControl, SharedKey.TriggerRUp, ActionSetHandle.GameControls);
        InitBindings(GameInput.alt, SharedKey.LeftAlt, SharedKey.TriggerRUp, ActionSetHandle.GameControls);
        InitBindings(GameInput.shiftToggle, SharedKey.Tab, SharedKey.JoystickButton4, ActionSetHandle.GameControls);
        InitBindings(GameInput.optionAgepedia, SharedKey.Mouse1, SharedKey.JoystickButton2, ActionSetHandle.MenuControls);

        InitBindings(GameInput.prevTab, SharedKey.None, SharedKey.JoystickButton4, ActionSetHandle.MenuControls);
        InitBindings(GameInput.nextTab, SharedKey.None, SharedKey.JoystickButton5, ActionSetHandle.MenuControls);

        InitBindings(GameInput.specialMenuAction, SharedKey.None, SharedKey.JoystickButton3, ActionSetHandle.MenuControls);
        InitBindings(GameInput.nextInfoList, SharedKey.None, SharedKey.JoystickButton3, ActionSetHandle.MenuControls);
        
        InitBindings(GameInput.optionHints, SharedKey.Alpha6, SharedKey.None, ActionSetHandle.GameControls);

        InitBindings(GameInput.scrollAxis, SharedKey.ScrollWheelUp, SharedKey.RStickUp, ActionSetHandle.GameControls);
    }

    private static void InitBindings(GameInput input, SharedKey keyboardKey, SharedKey controllerKey,
        ActionSetHandle actionSetHandle = ActionSetHandle.GameControls)
    {
        if (!Application.isPlaying)
        {
            OConfig.PrepareInstance();
        }

        if (OConfig.Instance == null)
            return;

        if (resetDefaultKeyboard)
            InitBinding(input, keyboardKey, OConfig.Instance.KeyBindings_Keyboard, InputSystem.MouseAndKeyboard);
        if (resetDefaultController)
            InitBinding(input, controllerKey, OConfig.Instance.KeyBindings_Controller, InputSystem.Controller);
    }

    private static void InitBinding(GameInput input, SharedKey defaultKey, int[] savedBindings, InputSystem inputSystem)
    {
        var savedBinding = savedBindings[(int) input];
        if (savedBinding == 0) savedBinding = (int) defaultKey;
        savedBindings[(int) input] = savedBinding;

        if (!Bindings.ContainsKey(input)) Bindings.Add(input, new KeyBinding());
        Bindings[input].SetKey(inputSystem, (SharedKey) savedBinding);

        if (OptionsGenerator.VERBOSE) Debug.LogError($"[Options] Binding for {input} on {inputSystem} is {(SharedKey) savedBinding}");
    }

    public static string KeyToIcon(SharedKey k) =>
        k switch
        {
            SharedKey.JoystickButton0 => "A",
            SharedKey.JoystickButton1 => "B",
            SharedKey.JoystickButton2 => "X",
            SharedKey.JoystickButton3 => "Y",
            SharedKey.JoystickButton5 => "rb_sm",
            SharedKey.JoystickButton4 => "lb_sm",
            SharedKey.TriggerRUp => "rt_sm",
            SharedKey.TriggerLUp => "lt_sm",
            SharedKey.JoystickButton6 => "button_select_sm",
            SharedKey.JoystickButton7 => "button_start_sm",
            SharedKey.Mouse0 => "M0",
            SharedKey.Mouse1 => "M1",
            SharedKey.Mouse2 => "M2",
            SharedKey.Mouse3 => "M3",
            SharedKey.Mouse4 => "M4",
            SharedKey.Mouse5 => "M5",
            SharedKey.Mouse6 => "M6",
            SharedKey.ScrollWheelDown => "Scroll",
            SharedKey.ScrollWheelUp => "Scroll",
            SharedKey.CrossDown => "arrD",
            SharedKey.CrossUp => "arrU",
            SharedKey.CrossRight => "arrR",
            SharedKey.CrossLeft => "arrL",
            SharedKey.RStickDown => "rsD",
            SharedKey.RStickUp => "rsU",
            SharedKey.RStickRight => "rsR",
            SharedKey.RStickLeft => "rsL",
            SharedKey.LStickDown => "lsD",
            SharedKey.LStickUp => "lsU",
            SharedKey.LStickRight => "lsR",
            SharedKey.LStickLeft => "lsL",
            SharedKey.JoystickButton9 => "rsPress",
            SharedKey.JoystickButton8 => "lsPress",
            _ => "TODO"
        };

    public static void SetBinding(GameInput input, SharedKey key, InputSystem inputSystem)
    {
        Bindings.SafeGet(input).SetKey(inputSystem, key);
        if (OptionsGenerator.VERBOSE) Debug.LogError($"[Options] Binding for {input} on {inputSystem} set to  {key}");
    }

    public static bool IsForSystem(SharedKey k, InputSystem inputSystem)
    {
        if (inputSystem == InputSystem.Controller)
        {
            if (k >= SharedKey.Mouse0 && k <= SharedKey.Mouse6) return false;
            return (int) k >= JOY_BTN_START;
        }

        return (int) k < JOY_BTN_START || (int) k >= MOUSE_ADDITIONAL_START;
    }

    public static bool IsKeyValidForSystem(GameInput gameInput, InputSystem inputSystem)
    {
        switch (inputSystem)
        {
            case InputSystem.MouseAndKeyboard:
                if (gameInput ==  GameInput.focusCommonMenu ||
                    gameInput >= GameInput.prevTab && gameInput <= GameInput.nextTab ||
                    gameInput >= GameInput.AnalogScroll_Joystick && gameInput <= GameInput.AnalogScroll_Mouse
                   ) return false;

                return true;
            case InputSystem.Controller:
                return true;
            default:
                throw new ArgumentOutOfRangeException(nameof(inputSystem), inputSystem, null);
        }
    }
    
    public static float ScrollAxisDelta(bool useY)
    {
        var result = InputAxis(GameInput.scrollAxis, useY);
        var dual = InputDualAxis(GameInput.AnalogScroll_Joystick);

        //Hacky but works :D
        if (dual[1] != 0) result = dual[1];
        return result;
    }


    public static void TriggerVibrationExtended(
        ushort usLeftSpeed = 5,
        ushort usRightSpeed = 5,
        ushort usLeftTriggerSpeed = 5,
        ushort usRightTriggerSpeed = 5
    )
    {
        if (!GConfig.I.enableSteam) return;
        
        SteamInput.TriggerVibrationExtended(Controller1InputHandle, usLeftSpeed, usRightSpeed, usLeftTriggerSpeed, usRightTriggerSpeed);
    }

    public static void OpenKeyboard(string existingText, string description)
    {
        m_GamepadTextInputDismissed ??= Callback<GamepadTextInputDismissed_t>.Create(OnGamepadTextInputDismissed);

        // Invoke keyboard
        // 0 == only single line, 1 == multi-line with return allowed
        SteamUtils.ShowGamepadTextInput(EGamepadTextInputMode.k_EGamepadTextInputModeNormal,
            EGamepadTextInputLineMode.k_EGamepadTextInputLineModeSingleLine, description,
            10, existingText);
    }

    public static Action OnTextInputDismissed;

    private static Callback<GamepadTextInputDismissed_t> m_GamepadTextInputDismissed;

    private static void OnGamepadTextInputDismissed(GamepadTextInputDismissed_t param)
    {
        string strInputText = string.Empty;

        if (!SteamUtils.GetEnteredGamepadTextInput(out strInputText, SteamUtils.GetEnteredGamepadTextLength()))
            return;
        Debug.Log("Text from steam: " + strInputText);
        latestText = strInputText;
    }

    public static string GetKeyboardText() => latestText;
    
    public static bool StoppingGridFocus = false;
    public static bool StoppingGridFocus_Flag = false;

    public static void AddToStack(InputFocusGroupNonGeneric group)
    {
        PrevFocusStack.Push(group);
        if (DConfig.I.verboseInput)
            Debug.LogError("ADDING TO STACK " + group.name, group.gameObject);
    }

    public static bool RevertToLastInStack()
    {
        if (PrevFocusStack.TryPeek(out var peek))
        {
            PrevFocusStack.Pop();
            if (DConfig.I.verboseInput)
                Debug.LogError("POPPED FROM STACK " + peek.name, peek.gameObject);
            ForceInGameStartFocusOn(peek);
            return true;
        }
        else
        {
            if (DConfig.I.verboseInput)
                Debug.LogError("NOTHING IN STACK TO REVERT TO!");
        }

        return false;
    }

    public static bool DetectMove(GameInput moveDirInput, bool ignoreSpecialFocus = false, bool down = false)
    {
        if (StoppingGridFocus &&
            FocusGroupStatics.CurrentlyFocused == Game.I.grid.GridFocusGroup) return false;

        if (Game.I.tutorialController.IsEnabled())
        {
            var b = Game.I.BuildingPlacementHandler.CurrentBuilding;
            if (b != null && b.isAnimatingAction) return false;
        }

        if (down && InputDown(moveDirInput, ignoreSpecialFocus: ignoreSpecialFocus))
            return true;
        if (!down && InputKeep(moveDirInput, ignoreSpecialFocus: ignoreSpecialFocus))
            return true;


        if (down)
        {
            switch (moveDirInput)
            {
                case GameInput.moveRight:
                    return pressedDirDown[0];
                case GameInput.moveLeft:
                    return pressedDirDown[1];
                case GameInput.moveUp:
                    return pressedDirDown[2];
                case GameInput.moveDown:
                    return pressedDirDown[3];
            }
        }
        else
        {
            switch (moveDirInput)
            {
                case GameInput.moveRight:
                    return pressedDirKeep[0];
                case GameInput.moveLeft:
                    return pressedDirKeep[1];
                case GameInput.moveUp:
                    return pressedDirKeep[2];
                case GameInput.moveDown:
                    return pressedDirKeep[3];
            }
        }


        return false;
    }

    public static void RefreshStoppingGridFocusFlag()
    {
        if (StoppingGridFocus_Flag)
        {
            StoppingGridFocus_Flag = false;
            StoppingGridFocus = true;
        }
    }

    public static void AddToStackAndFocus(InputFocusGroupNonGeneric gr)
    {
        if (lastFocusGroup != null && lastFocusGroup != gr)
        {
            AddToStack(lastFocusGroup);
        }

        ForceInGameStartFocusOn(gr);
    }

    public static void AddToStackAndFocus<T>(InputFocusGroupNonGeneric gr, T btn) where T : MonoBehaviour
    {
        if (lastFocusGroup != null && lastFocusGroup != gr)
        {
            AddToStack(lastFocusGroup);
        }

        ForceInGameStartFocusOn(gr, btn);
    }
}

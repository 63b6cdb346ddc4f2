using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// Reads one GameInput in its Update as the game's parts do: D(own), K(eep), U(p) per frame.
/// </summary>
public class InputProbe : MonoBehaviour
{
    public GameInput input;
    public List<string> seen = new List<string>();

    /// <summary>
    /// Each frame adds one entry, empty when the input is neither down, held nor up.
    /// </summary>
    void Update() => seen.Add((StaticInput.InputDown(input) ? "D" : "") + (StaticInput.InputKeep(input) ? "K" : "") + (StaticInput.InputUp(input) ? "U" : ""));
}

public class InputTests : GameTest
{
    // The focus stack outlives a test; the first action set switch skips frames.
    internal static void Start(InputSystem system = InputSystem.MouseAndKeyboard)
    {
        StaticInput.CurrentInputSystem = system;
        // The focus stack is static and would otherwise carry groups over from an earlier test.
        StaticInput.PrevFocusStack.Clear();
        StartGame();
        StaticInput.postSwitchFrameSkip = 0;
    }

    internal static void Frame(params KeyCode[] held)
    {
        Input.SetHeldKeys(held);
        Host.RunFrame();
    }

    private static InputProbe Probe(GameInput input)
    {
        InputProbe probe = new GameObject("Probe").AddComponent<InputProbe>();
        probe.input = input;
        return probe;
    }

    [Fact]
    public void ReboundKeyIsSeenDownHeldAndUpAcrossFrames()
    {
        // The binding is changed before Start, so it is read from the config at startup. Other
        // bindings, such as back, keep their defaults.
        OConfig.Instance.KeyBindings_Keyboard[(int)GameInput.pause] = (int)SharedKey.P;
        Start();
        Assert.Equal((int)SharedKey.Escape, OConfig.Instance.KeyBindings_Keyboard[(int)GameInput.back]);
        Assert.Equal(SharedKey.P, StaticInput.Bindings[GameInput.pause].GetKey(InputSystem.MouseAndKeyboard));

        StaticInput.SetBinding(GameInput.accept, SharedKey.Tab, InputSystem.MouseAndKeyboard);
        InputProbe probe = Probe(GameInput.accept);
        // Return no longer triggers accept after the rebind to Tab, so this frame gives "".
        Frame(KeyCode.Return);
        Frame(KeyCode.Tab);
        Frame(KeyCode.Tab);
        Frame();
        Assert.Equal(new[] { "", "DK", "K", "U" }, probe.seen);
    }

    [Fact]
    public void ScrollAndNativeControllerAreReadAgainstSensitivityAndBlocks()
    {
        Start();
        InputProbe probe = Probe(GameInput.cameraZoomOut);
        // A scroll of -0.4 stays under the sensitivity and gives nothing, while -0.6 counts as a
        // press.
        foreach (float scroll in new[] { -0.4f, -0.6f, -0.6f, 0f })
        {
            Input.SetAxis("ScrollWheelV", scroll);
            Frame();
        }
        Assert.Equal(new[] { "", "DK", "K", "U" }, probe.seen);

        Frame(KeyCode.Return);
        // The open bug report tool blocks InputKeep at once, with no frame run.
        BugReportUIManager.Instance.ToolPanel.IsOpen = true;
        Assert.False(StaticInput.InputKeep(GameInput.accept));
        BugReportUIManager.Instance.ToolPanel.IsOpen = false;
        // The special focus flag blocks input unless the caller passes ignoreSpecialFocus.
        StaticInput.I.SpecialFocusFlag = true;
        Frame(KeyCode.Return);
        Assert.False(StaticInput.InputKeep(GameInput.accept));
        Assert.True(StaticInput.InputKeep(GameInput.accept, ignoreSpecialFocus: true));
        StaticInput.I.SpecialFocusFlag = false;

        // A controller's down and up come from LateUpdate's tracking, a frame after the press.
        probe.input = GameInput.accept;
        // The first controller press switches the input system and starts the frame skip. The skip
        // is cleared and two idle frames settle the state before recording starts.
        Frame(KeyCode.JoystickButton0);
        StaticInput.postSwitchFrameSkip = 0;
        Frame();
        Frame();
        probe.seen.Clear();
        Frame(KeyCode.JoystickButton0);
        Frame(KeyCode.JoystickButton0);
        Frame();
        Frame();
        Assert.Equal(new[] { "K", "DK", "", "U" }, probe.seen);
        Input.SetAxis("LStickH", -0.9f);
        Frame();
        // A stick value of -0.9 is read as a fresh moveLeft on the frame it arrives.
        Assert.True(StaticInput.DetectMove(GameInput.moveLeft, down: true));
        Assert.False(StaticInput.DetectMove(GameInput.moveRight));
    }

    [Fact]
    public void FocusStackRevertsToTheLastGroup()
    {
        Start(InputSystem.Controller);
        InputFocusGroupNonGeneric grid = Game.I.BuildingPlacementHandler.focusGroup;
        InputFocusGroupNonGeneric menu = new GameObject("Menu").AddComponent<InputFocusGroup<MapTerrain>>();
        InputFocusGroupNonGeneric sub = new GameObject("Sub").AddComponent<InputFocusGroup<MapTerrain>>();
        Assert.Same(grid, FocusGroupStatics.CurrentlyFocused);

        // Focus changes from the button held on this frame.
        Frame(KeyCode.JoystickButton6);
        StaticInput.CheckFocusChange(GameInput.focusCommonMenu, menu);
        Assert.Same(menu, FocusGroupStatics.CurrentlyFocused);
        Assert.False(StaticInput.IsFocusingOnGrid);
        // The EvenOnMenus variant pushes a group even while a menu is focused, and disables the
        // group it replaces.
        StaticInput.CheckFocusChange_EvenOnMenus<MapTerrain>(GameInput.focusCommonMenu, sub);
        Assert.Same(sub, FocusGroupStatics.CurrentlyFocused);
        Assert.False(menu.enabled);

        Frame();
        Frame(KeyCode.JoystickButton1);
        // With JoystickButton1 held, each call pops one group: sub goes back to menu, then menu
        // goes back to grid.
        StaticInput.CheckFocusChange_EvenOnMenus<MapTerrain>(GameInput.focusCommonMenu, sub);
        Assert.Same(menu, FocusGroupStatics.CurrentlyFocused);
        Assert.False(sub.enabled);
        StaticInput.CheckFocusChange_EvenOnMenus<MapTerrain>(GameInput.focusCommonMenu, menu);
        Assert.Same(grid, FocusGroupStatics.CurrentlyFocused);

        Game.I.pauseMenu.IsOpen = true;
        Game.I.pauseMenu.FocusGroupRef.Set(menu);
        // While the pause menu is open, focus goes to its group, not to the group passed in.
        StaticInput.ForceInGameStopFocusOn(grid);
        Assert.Same(menu, FocusGroupStatics.CurrentlyFocused);
        Game.I.phase = Game.GamePhase.INTRO;
        UIManager.BaseMenu = new BaseMenu();
        UIManager.BaseMenu.FocusGroupRef.Set(sub);
        // In the intro phase, the base menu's group takes focus in place of the group passed in.
        StaticInput.ForceInGameStopFocusOn(menu);
        UIManager.BaseMenu = null;
        Assert.Same(sub, FocusGroupStatics.CurrentlyFocused);

        StaticInput.StopAllFocus();
        Assert.False(sub.enabled);
        // Stopping all focus disables the current group and hides the controller cursor.
        Assert.True(Game.I.cursorGui.hiddenForController);
    }

    [Fact]
    public void SteamControllerActionsVibrationAndTypedText()
    {
        Start();
        SteamInput.PlugVirtualController();
        Assert.True(StaticInput.DetectSteamControllerConnected());
        StaticInput.SwitchToActionSetHandle(StaticInput.ActionSetHandle.GameControls);
        Assert.Equal(StaticInput.GetActionSetHandle(StaticInput.ActionSetHandle.GameControls), SteamInput.GetCurrentActionSet(StaticInput.Controller1InputHandle));
        // Switching the action set restarts the frame skip, so it is cleared again here.
        StaticInput.postSwitchFrameSkip = 0;

        SteamInput.SetDigitalAction("accept", true);
        Frame();
        Assert.Equal(InputSystem.Controller, StaticInput.CurrentInputSystem);
        StaticInput.postSwitchFrameSkip = 0;
        InputProbe probe = Probe(GameInput.accept);
        Frame();
        Frame();
        SteamInput.SetDigitalAction("accept", false);
        Frame();
        Frame();
        // A Steam digital action is seen as down on the first frame. After release, the first
        // frame is empty and the second reports up.
        Assert.Equal(new[] { "DK", "K", "", "U" }, probe.seen);

        SteamInput.SetAnalogAction("AnalogMoveCursor_Joystick", -0.9f, 0f);
        SteamInput.SetAnalogAction("AnalogScroll_Joystick", 0f, -0.5f);
        Frame();
        Assert.True(StaticInput.DetectMove(GameInput.moveLeft, down: true));
        Assert.Equal(-0.5f, StaticInput.ScrollAxisDelta(true));
        Frame();
        // Holding the stick a second frame is no longer a fresh move, but it still counts as held.
        Assert.False(StaticInput.DetectMove(GameInput.moveLeft, down: true));
        Assert.True(StaticInput.DetectMove(GameInput.moveLeft));

        StaticInput.TriggerVibrationExtended(1, 2, 3, 4);
        Assert.Equal(new ushort[] { 1, 2, 3, 4 }, SteamInput.LastVibration);
        StaticInput.OpenKeyboard("", "Name");
        SteamUtils.TypeGamepadText("Elder of the long winter");
        Frame();
        // The typed text comes back cut to its first ten characters.
        Assert.Equal("Elder of t", StaticInput.GetKeyboardText());
    }
}

using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerIconTests : GameTest
{
    // Its parts are child objects, set before it wakes as the editor does.
    private static ControllerIconUI Icon(GameInput input)
    {
        GameObject go = new GameObject("Icon");
        // The object stays inactive while its parts are assigned, so the icon wakes only once all
        // of them are filled in.
        go.SetActive(false);
        ControllerIconUI icon = go.AddComponent<ControllerIconUI>();
        icon.Input = input;
        icon.iconUI = Part<Image>(go);
        icon.keyBackUI = Part<Image>(go);
        icon.textUI = Part<TextUI>(go);
        icon.iconUIRaw = Part<RawImage>(go);
        go.SetActive(true);
        return icon;
    }

    private static T Part<T>(GameObject parent) where T : Component
    {
        T part = new GameObject(typeof(T).Name).AddComponent<T>();
        part.transform.SetParent(parent.transform);
        return part;
    }

    /// <summary>
    /// Only active parts are included, so an empty string means nothing is shown.
    /// </summary>
    private static string Shown(ControllerIconUI icon) =>
        (icon.textUI.gameObject.activeSelf ? icon.textUI.Text : "") +
        (icon.iconUI.gameObject.activeSelf ? "sprite:" + icon.iconUI.sprite?.name : "") +
        (icon.iconUIRaw.gameObject.activeSelf ? "raw:" + icon.iconUIRaw.texture.width : "");

    [Fact]
    public void AutoSwitchToControllerRedrawsGlyph()
    {
        InputTests.Start();
        ControllerIconUI icon = Icon(GameInput.accept);
        Game.I.toolTipPopUp.shownTooltip = new GameObject("Tip").AddComponent<OhTooltip>();
        Game.I.toolTipPopUp.shownTooltip.text = "Press";
        Assert.Equal("Return", Shown(icon));

        InputTests.Frame(KeyCode.JoystickButton0);

        Assert.Equal(InputSystem.Controller, StaticInput.CurrentInputSystem);
        Assert.Equal("sprite:btn_A", Shown(icon));
        Assert.Equal("Press", Game.I.toolTipPopUp.text);
        Assert.Same(Game.I.BuildingPlacementHandler.focusGroup, FocusGroupStatics.CurrentlyFocused);

        // The skip is cleared so the mouse frames that follow are read at once.
        StaticInput.postSwitchFrameSkip = 0;
        Input.SetMousePosition(new Vector3(-5f, 10f, 0f));
        // A click at a negative x does not switch back to mouse. After the mouse moves to a
        // positive x, the next click does switch, and that click is not taken as mainAction.
        InputTests.Frame(KeyCode.Mouse0);
        Assert.Equal(InputSystem.Controller, StaticInput.CurrentInputSystem);
        Input.SetMousePosition(new Vector3(5f, 10f, 0f));
        InputTests.Frame();
        InputTests.Frame(KeyCode.Mouse0);
        Assert.Equal(InputSystem.MouseAndKeyboard, StaticInput.CurrentInputSystem);
        Assert.False(StaticInput.InputDown(GameInput.mainAction));
        Assert.Equal("Return", Shown(icon));
    }

    [Fact]
    public void IconShowsTextDigitsSpritesPinnedKeysAndNothingWhenUnbound()
    {
        InputTests.Start();
        // optionHints is drawn as a text digit. The two unbound inputs below show nothing.
        Assert.Equal("6", Shown(Icon(GameInput.optionHints)));
        Assert.Equal("", Shown(Icon(GameInput.moveUp)));
        Assert.Equal("", Shown(Icon(GameInput.recordGif)));

        ControllerIconUI pinned = Icon(GameInput.accept);
        pinned.alwaysShow = true;
        // With alwaysShow set, the pinned glyph stays the same after the switch to controller.
        pinned.Assign(SharedKey.LStickUp);
        Assert.Equal("sprite:btn_lsU", Shown(pinned));
        StaticInput.SwitchInputSystem(InputSystem.Controller);
        Assert.Equal("sprite:btn_lsU", Shown(pinned));
        pinned.Assign(SharedKey.HorizontalLeft);
        pinned.Redraw(true);
        // Assigning HorizontalLeft and redrawing deactivates the icon's whole object.
        Assert.False(pinned.gameObject.activeSelf);
    }

    [Fact]
    public void SteamControllerShowsSteamGlyphFromResourcesElseFromItsPng()
    {
        InputTests.Start(InputSystem.Controller);
        SteamInput.PlugVirtualController();
        SteamInput.SetActionOrigins("accept", EInputActionOrigin.k_EInputActionOrigin_XBoxOne_A);
        SteamInput.SetActionOrigins("back", EInputActionOrigin.k_EInputActionOrigin_SteamDeck_B);

        Assert.Equal("sprite:button_a", Shown(Icon(GameInput.accept)));
        // This Steam Deck origin is drawn from its PNG as a raw texture, 8 pixels wide, not from a
        // sprite.
        Assert.Equal("raw:8", Shown(Icon(GameInput.back)));
        // passTurn has no Steam action origin set, so the icon falls back to the native sprite.
        Assert.Equal("sprite:btn_Y", Shown(Icon(GameInput.passTurn)));
    }
}

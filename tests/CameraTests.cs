using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    private static CameraZoomer Zoomer => CameraZoomer.I;
    private static float Size => Game.I.MainCamera.orthographicSize;
    private static Vector3 Pos => Zoomer.CurrentZoomPos;

    private static void Start()
    {
        StartGame();
        // The input skips its first frames after the start switches action sets.
        RunFrames(10);
    }

    /// <summary>
    /// The keys are held for this one frame only, then released.
    /// </summary>
    private static void Frame(params KeyCode[] keys)
    {
        Input.SetHeldKeys(keys);
        Host.RunFrame();
        Input.SetHeldKeys(new KeyCode[0]);
    }

    /// <summary>
    /// The wheel moves for one frame only; a held scroll is set through Input.SetAxis directly.
    /// </summary>
    private static void Scroll(float v)
    {
        Input.SetAxis("ScrollWheelV", v);
        Host.RunFrame();
        Input.SetAxis("ScrollWheelV", 0f);
    }

    /// <summary>
    /// Runs a coroutine to its end, then signals that it finished.
    /// </summary>
    private static IEnumerator Then(IEnumerator co, Action done)
    {
        yield return co;
        done();
    }

    [Fact]
    public void WheelZoomsInAtTheCursorThenBack()
    {
        Start();
        Input.SetMousePosition(new Vector3(1440f, 540f, 0f));

        Scroll(1f);
        RunFrames(9);
        // Nine frames in, the size is half way from 5 to 2.5.
        Assert.Equal(3.75f, Size, 3);
        RunFrames(10);
        Assert.Equal(2.5f, Size);
        Assert.True(Zoomer.IsZoomedIn);
        Assert.False(Game.I.frontMenusShown);
        // Half way from the centre to the cursor: (1200 / 1920 - 0.5) * 2 * 5 * 1920 / 1080.
        Assert.Equal(2.2222f, Pos.x, 3);

        Scroll(-1f);
        RunFrames(19);
        Assert.Equal(5f, Size);
        Assert.True(Zoomer.IsUnzoomed);
        Assert.True(Game.I.frontMenusShown);
    }

    [Fact]
    public void WheelStepsOneLevelAfterTheCooldown()
    {
        Start();
        OConfig.Instance.allowZoomedInGameplay = true;

        Scroll(-1f);
        Scroll(1f);
        RunFrames(20);
        // The second scroll came within the cooldown and was dropped, so there is one step out:
        // size 10, level -1.
        Assert.Equal(10f, Size);
        Assert.Equal(-1f, Zoomer.ZoomLevel);

        Scroll(-1f);
        RunFrames(20);
        // Size 10 is the outermost level; a further step out changes nothing.
        Assert.Equal(10f, Size);
        Assert.True(Zoomer.IsZoomedOut);

        Scroll(1f);
        RunFrames(20);
        Assert.Equal(5f, Size);
        Assert.True(Zoomer.IsUnzoomed);
        Assert.True(Game.I.frontMenusShown);
    }

    [Fact]
    public void PanIsClampedAtTheGridViewLimit()
    {
        Start();
        Game.I.elderDefinitionHandler.GetCurrentElderDefinition().DefaultDetails.GridViewX = 1;
        Frame(KeyCode.W);
        // Unzoomed, the pan key does not move the view.
        Assert.Equal(Vector3.zero, Pos);

        Zoomer.ZoomTo(Vector3.zero, true);
        RunFrames(20);
        Frame(KeyCode.D);
        Frame(KeyCode.D);
        // 320 * (1/60) / 64 per frame: the transform snaps to 1/64, the sum keeps the smooth value.
        Assert.Equal(1f / 6f, Pos.x, 4);
        Assert.Equal(-11f / 64f, Game.I.WorldTransform.position.x);

        for (int i = 0; i < 15; i++)
            Frame(KeyCode.D, KeyCode.LeftShift);
        // Shift speeds the pan, and 15 frames reach the limit of 2.
        Assert.Equal(2f, Pos.x);

        Game.I.elderDefinitionHandler.GetCurrentElderDefinition().DefaultDetails.GridViewX = 10;
        GConfig.I.PanOutVertical = true;
        Zoomer.ZoomOut(true);
        Zoomer.ZoomOut(true);
        RunFrames(20);
        Frame(KeyCode.A, KeyCode.W);
        Assert.Equal(2f, Pos.x);
        Assert.True(Pos.y > 0f);
    }

    [Fact]
    public void DragAndScreenEdgesPan()
    {
        Start();
        Zoomer.ZoomTo(Vector3.zero, true);
        RunFrames(20);

        Frame(KeyCode.Mouse1);
        Input.SetMousePosition(new Vector3(700f, 540f, 0f));
        Frame(KeyCode.Mouse1);
        Assert.Equal(1f, Pos.x, 4);

        OConfig.Instance.AllowCameraEdgePanning = true;
        Input.SetMousePosition(new Vector3(1920f * 0.98f, 540f, 0f));
        Frame();
        // One frame with the pointer at 98% of the width lies in the edge zone and pans 0.05 to
        // the right.
        Assert.Equal(1.05f, Pos.x, 4);
        Assert.Equal(0f, Pos.y);
    }

    [Fact]
    public void AdvancedZoomFollowsTheScrollAxis()
    {
        Start();
        OConfig.Instance.advancedZoom = true;
        Zoomer.ZoomTo(Vector3.zero);
        RunFrames(40);
        Assert.Equal(2.5f, Size);
        Zoomer.ResetZoom();
        RunFrames(40);
        Assert.Equal(5f, Size);

        Scroll(1f);
        // One frame of wheel takes a sixtieth of the 2.5 span off the size.
        Assert.Equal(5f - 2.5f / 60f, Size, 4);
        Assert.True(Zoomer.IsZoomedIn);
        Host.RunFrame();
        // With the axis back at 0, the size holds.
        Assert.Equal(5f - 2.5f / 60f, Size, 4);

        Input.SetAxis("ScrollWheelV", -1f);
        RunFrames(30);
        Assert.True(Size > 5f);
        Assert.True(Zoomer.IsZoomedOut);

        Scroll(1f);
        float scrolled = Size;
        Input.SetMousePosition(new Vector3(-5f, 10f, 0f));
        RunFrames(5);
        // With the wheel at rest, moving the pointer off the screen leaves the size as it was.
        Assert.Equal(scrolled, Size);
    }

    [Fact]
    public void AutomaticZoomsKeepTheLevelsConsistent()
    {
        Start();
        bool done = false;
        Game.I.StartCoroutine(Then(Zoomer.ZoomToCO(new Vector3(1f, 0f, 0f)), () => done = true));
        RunFrames(30);
        Assert.False(done);
        RunFrames(10);
        Assert.True(done);
        Assert.Equal(2.5f, Size);
        Assert.Equal(new Vector3(1f, 0f, 0f), Pos);

        Zoomer.ResetZoom();
        RunFrames(40);
        Assert.Equal(5f, Size);

        Zoomer.ZoomOut();
        RunFrames(40);
        Zoomer.MoveTo(new Vector3(1f, 1f, 0f));
        RunFrames(40);
        Assert.True(Zoomer.IsZoomedOut);
        Assert.Equal(new Vector3(2f, 1f, 0f), Pos);
        Zoomer.ZoomOut();
        RunFrames(40);
        // A second ZoomOut from the outermost level keeps size 10.
        Assert.Equal(10f, Size);
        Assert.True(Zoomer.IsZoomedOut);

        Scroll(1f);
        RunFrames(20);
        // One wheel step in from zoomed out returns to the unzoomed size.
        Assert.Equal(5f, Size);
    }

    [Fact]
    public void FollowTracksTheTargetUntilPausedOrStopped()
    {
        Start();
        Transform target = new GameObject("Target").transform;
        target.SetParent(Game.I.WorldTransform);
        target.position = Game.I.WorldPos + new Vector3(3f, 1f, 0f);

        Zoomer.ZoomFollow(target);
        RunFrames(40);
        Assert.Equal(2.5f, Size);
        // Positions are taken relative to WorldPos, so the view centres on the target's offset.
        Assert.Equal(new Vector3(3f, 1f, 0f), Pos);
        target.position = Game.I.WorldPos + new Vector3(3.5f, 1f, 0f);
        Frame(KeyCode.W);
        // While following, the pan key gives way to the target's position.
        Assert.Equal(new Vector3(3.5f, 1f, 0f), Pos);

        Zoomer.PauseFollowing();
        target.position = Game.I.WorldPos + new Vector3(4f, 1f, 0f);
        Host.RunFrame();
        Assert.Equal(3.5f, Pos.x);

        Zoomer.StopZoomFollow();
        // The pause flag is cleared by hand so that the next frame runs unpaused.
        Zoomer.PausedFollow = false;
        Frame(KeyCode.W);
        Assert.Equal(new Vector3(3.5f, 1f + 1f / 12f, 0f), Pos);
    }

    [Fact]
    public void PinchAndPanGestures()
    {
        Start();
        Zoomer.EnableMobileControl();
        TouchKit.DeliverPan(new Vector2(64f, 0f));
        TouchKit.DeliverPinch(0.05f);
        RunFrames(20);
        // A pinch this small, and a pan while unzoomed, leave the camera as it was.
        Assert.Equal(5f, Size);
        Assert.Equal(Vector3.zero, Pos);

        TouchKit.DeliverPinch(0.5f);
        RunFrames(20);
        Assert.True(Zoomer.IsZoomedIn);
        TouchKit.DeliverPan(new Vector2(64f, 0f));
        Assert.Equal(16f / 3f, Pos.x, 4);

        TouchKit.DeliverPinch(-0.5f);
        RunFrames(20);
        Assert.Equal(5f, Size);
        Assert.True(Zoomer.IsUnzoomed);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sdcb.SimdCodecs.Gif;
using UnityEngine;
using Xunit;

public class CaptureTests : GameTest
{
    /// <summary>
    /// Runs the action with standard output captured, and gives back what was printed.
    /// </summary>
    public static string Log(Action action)
    {
        // Console.Out is put back in the finally block, so an action that throws does not leave
        // later tests printing into this buffer.
        TextWriter previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return writer.ToString();
    }

    // A small screen keeps frames quick. The game ignores key presses for ten frames after Steam
    // Input picks its action set.
    static void StartAndSettle()
    {
        Screen.SetResolution(64, 48, false);
        StartGame();
        RunFrames(10);
    }

    // A frame with the key held, then a frame with it released.
    static void Press(KeyCode key)
    {
        Input.SetHeldKeys(new[] { key });
        Host.RunFrame();
        Input.SetHeldKeys(new KeyCode[0]);
        Host.RunFrame();
    }

    [Fact]
    public void RecordingThreeFramesWritesAGifOfThreeCroppedFrames()
    {
        StartAndSettle();
        GConfig.I.enableScreenshotKeys = true;
        StaticInput.SetBinding(GameInput.recordGif, SharedKey.Alpha1, InputSystem.MouseAndKeyboard);
        Camera renderCamera = new GameObject("Gif Camera").AddComponent<Camera>();
        renderCamera.backgroundColor = new Color(1f, 0f, 0f, 1f);
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.worldCamera = Game.I.MainCamera;
        GifMaker gifMaker = new GameObject("Gif Maker").AddComponent<GifMaker>();
        gifMaker.renderCamera = renderCamera;
        gifMaker.uiCanvas = canvas;
        gifMaker.zoomLevel = 0.5f;
        gifMaker.animationSpeed = 0.5f;

        // With no desktop folder (as on a bare Linux machine) the relative path lands in the current folder.
        string previousFolder = Environment.CurrentDirectory;
        // The GIF is saved to a path relative to the current folder, so it is pointed at the test
        // data for the press and restored in the finally block.
        Environment.CurrentDirectory = dataPath;
        string folder = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "."));
        // Files that already exist are excluded, so a GIF left over from an earlier run cannot
        // satisfy the Single check.
        string[] before = Directory.GetFiles(folder, "output *.gif");
        string log;
        string gifFile;
        try
        {
            Press(KeyCode.Alpha1);
            // While recording, the canvas draws through the GIF camera. Once the GIF is saved it
            // goes back to the main camera.
            Assert.Same(renderCamera, canvas.worldCamera);
            Assert.Equal(1, Game.I.statisticsHandler.GetValue(StatisticScope.Global, StatisticType.N_GIFS));
            // An idle frame between the start press and the stop press. The header check expects
            // three recorded frames in all.
            Host.RunFrame();
            log = Log(() => Press(KeyCode.Alpha1));
            gifFile = Assert.Single(Directory.GetFiles(folder, "output *.gif").Except(before));
        }
        finally
        {
            Environment.CurrentDirectory = previousFolder;
        }

        Assert.Same(Game.I.MainCamera, canvas.worldCamera);
        Assert.Contains("[Message] GIF saved", log);
        byte[] gif = File.ReadAllBytes(gifFile);
        // The file is deleted only when it landed outside the test data folder.
        if (folder != dataPath)
            File.Delete(gifFile);
        GifInfo info = GifDecoder.ReadInfo(gif);
        Assert.Equal((160, 120, 3), (info.Width, info.Height, info.FrameCount));
        var rgba = new byte[info.Width * info.Height * 4];
        GifDecoder.DecodeTo(gif, rgba, 0);
        // The first pixel is the GIF camera's red background.
        Assert.Equal(new byte[] { 255, 0, 0 }, rgba.Take(3));
        // Each graphic control block holds the delay in hundredths: 1/60 s at half speed is 33 ms.
        var delays = new List<int>();
        // The scan stops five bytes short of the end, so reading gif[i + 5] stays in range.
        for (int i = 0; i + 5 < gif.Length; i++)
            if (gif[i] == 0x21 && gif[i + 1] == 0xF9 && gif[i + 2] == 4)
                delays.Add(gif[i + 4] | gif[i + 5] << 8);
        Assert.Equal(new[] { 3, 3, 3 }, delays);
    }

    [Fact]
    public void ScreenshotKeyWritesPngsOfTheScreenSize()
    {
        StartAndSettle();
        StaticInput.SetBinding(GameInput.takeScreenshot, SharedKey.Alpha2, InputSystem.MouseAndKeyboard);
        string folder = Path.Combine(dataPath, "Screenshots");

        Press(KeyCode.Alpha2);
        // With the screenshot keys off, the press writes nothing and does not create the folder.
        Assert.False(Directory.Exists(folder));

        GConfig.I.enableScreenshotKeys = true;
        string log = Log(() => { Press(KeyCode.Alpha2); Press(KeyCode.Alpha2); });

        string[] files = Directory.GetFiles(folder, "screenshot_*.png");
        Assert.Equal(2, files.Length);
        // The 2x2 size is only a placeholder. LoadImage resizes the texture to the PNG's own size.
        var image = new Texture2D(2, 2);
        Assert.True(image.LoadImage(File.ReadAllBytes(files[0])));
        // The PNG matches the 64x48 resolution set in StartAndSettle.
        Assert.Equal((64, 48), (image.width, image.height));
        Assert.Equal(2, Game.I.statisticsHandler.GetValue(StatisticScope.Global, StatisticType.N_SCREENSHOTS));
        Assert.Contains("[Message] Screenshot saved", log);
    }
}

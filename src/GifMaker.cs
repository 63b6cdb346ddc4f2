/*
 * Records gameplay into an animated GIF on the desktop while a key toggles recording on and off.
 * On start, Configure builds a new render texture and encoder, and the UI canvas is moved onto the
 * capture camera. Each frame after that, Update renders that camera by hand, crops the centre
 * region set by zoomLevel, and appends it as a frame. A second press restores the canvas camera
 * and finishes the file.
 */
using System;
using Cat.Localization;
using GifEncoder;
using UnityEngine;

public class GifMaker : MonoBehaviour
{

    public Camera renderCamera;

    private RenderTexture renderTexture;

    private AnimatedGifEncoder gifEncoder;

    public int width = 320;
    public int height = 240;

    [Range(0f, 1f)]
    public float zoomLevel;

    [Range(0.5f, 2f)]
    public float animationSpeed = 1f;

    bool isRecording;
    public Canvas uiCanvas;
    Camera latestCamera;

    void Configure()
    {
        // A new texture and encoder are made for every recording, so each one gets its own
        // timestamped file. The previous recording's texture is destroyed.
        if (renderTexture != null) Destroy(renderTexture);
        renderTexture = new RenderTexture(width, height, 24);
        // With the camera disabled it renders only through the explicit Render call in Update,
        // once for each recorded frame.
        renderCamera.enabled = false;
        renderCamera.targetTexture = renderTexture;
        gifEncoder = new AnimatedGifEncoder(System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
            "output " +
            DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".gif"));

        // Each recorded frame replaces this delay with one based on that frame's deltaTime.
        gifEncoder.SetDelay(33);
        isRecording = false;
    }

    void Update()
    {
        if (GConfig.I.enableScreenshotKeys)
            if (Game.I.GameIsStarted() && StaticInput.InputDown(GameInput.recordGif))
            {
                if (!isRecording)
                {
                    Configure();
                    isRecording = true;
                    latestCamera = uiCanvas.worldCamera;
                    // The UI canvas is pointed at the capture camera so the UI appears in the GIF.
                    // The old camera is kept so it can be restored when recording stops.
                    uiCanvas.worldCamera = renderCamera;
                    Debug.Log("Started GIF");
                    Game.I.statisticsHandler.Increment(StatisticType.N_GIFS, 1);
                }
                else
                {
                    isRecording = false;
                    uiCanvas.worldCamera = latestCamera;
                    gifEncoder.Finish();
                    ShortMessageGUI.AddMessage(LocalizationEngine.GetText("msg_gif_captured"), "gif", null, false);
                    Debug.Log("Stopped GIF");
                }
            }

        if (isRecording)
        {
            // The delay is in milliseconds and shrinks as animationSpeed grows: a deltaTime of
            // 0.02 s gives 20 ms at speed 1 and 10 ms at speed 2.
            gifEncoder.SetDelay((int)(Time.deltaTime / animationSpeed * 1000));
            renderCamera.Render();
            // ReadPixels reads from the active render texture, so this must be set before the crop
            // is read.
            RenderTexture.active = renderTexture;



            // The crop is centred and (1 - zoomLevel) of the full size. With width 320 and
            // zoomLevel 0.5, startX = 160 - 160 * 0.5 = 80 and the crop width is 160.
            int renderTextureStartX = Mathf.FloorToInt(renderTexture.width / 2 - (renderTexture.width / 2) * (1 - zoomLevel));
            int renderTextureStartY = Mathf.FloorToInt(renderTexture.height / 2 - (height / 2) * (1 - zoomLevel));
            int renderTextureWidth = Mathf.CeilToInt(renderTexture.width * (1 - zoomLevel));
            int renderTextureHeight = Mathf.CeilToInt(renderTexture.height * (1 - zoomLevel));
            Texture2D frame = new Texture2D(renderTextureWidth, renderTextureHeight, TextureFormat.RGB24, false);
            frame.ReadPixels(new Rect(renderTextureStartX, renderTextureStartY, renderTextureWidth, renderTextureHeight), 0, 0);
            gifEncoder.AddFrame(frame);
            // Each frame texture is destroyed once the encoder has it, so textures do not build up
            // over a long recording.
            Destroy(frame);
        }
    }
}

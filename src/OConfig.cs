using UnityEngine;

/// <summary>
/// The player's options. Key bindings are stored per GameInput; 0 means "use the default".
/// </summary>
public class OConfig
{
    public static OConfig Instance = new OConfig();

    public static void PrepareInstance()
    {
        if (Instance == null)
            Instance = new OConfig();
    }

    public bool AllowCameraEdgePanning = false;
    public bool advancedZoom = false;
    public bool allowZoomedInGameplay = false;
    public bool enableNativeController = true;
    public bool analyticsOptedIn = false;
    public int[] KeyBindings_Keyboard = new int[(int)GameInput.COUNT];
    public int[] KeyBindings_Controller = new int[(int)GameInput.COUNT];
    public FullScreenMode fullscreenMode = FullScreenMode.FullScreenWindow;
    public float inputSensitivity = 0.5f;
}

using UnityEngine;
using NetworkCode;

/// <summary>
/// Game settings, with the defaults of the shipped game. Reached through I, made on first use.
/// </summary>
public class GConfig
{
    public static GConfig I = new GConfig();

    public bool demoEnabled = false;
    public bool enableScreenshotKeys = false;
    public bool sendAnalytics = true;
    public bool enableSteam = true;
    public bool enableSteamInEditor = false;
    public PlatformType platformType = PlatformType.Steam;
    public bool EnableAchievements = true;
    public bool EnableControllerSupport = true;
    public bool useCloudSaves = true;
    public bool useEncryption = true;
    public bool enableLoading = true;
    public bool deleteSaveWhenLoading = false;
    public bool ConsiderOptionalScaleChanges = false;

    // Camera
    public bool allowZoomAndPan = true;
    public bool PanOutHorizontal = false;
    public bool PanOutVertical = false;
    public bool discreteZoom = false;
    public int discreteZoomPhases = 4;
    public bool enablePanningButton = true;
    public bool panningAtEdges = true;
    public bool zoomAtCursor = true;
    public int zoomRatio = 2;
    public float panningScreenThreshold = 0.05f;
    public float panningSpeed = 320f;
    public float zoomCameraAutomaticPeriod = 0.6f;
    public float zoomCameraManualPeriod = 0.3f;
    public float zoomMovementPeriod = 0.3f;
    public float zoomedInMovementPeriod = 0.5f;
    /// <summary>
    /// Each curve is its own EaseInOut instance from 0 to 1, so editing one leaves the others
    /// unchanged.
    /// </summary>
    public AnimationCurve moveZoomCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public AnimationCurve zoomCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public AnimationCurve zoomedInMoveCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    // UI and input
    public float upDownPopUpSpeed = 1f;
    public float mouseMovementThreshold = 0.1f;

    // Feedback mail
    public string mailServer = "smtp.gmail.com";
    public int mailPort = 587;
    // The account's password is not kept in the game: it comes from the environment.
    public string mailPassword = System.Environment.GetEnvironmentVariable("FEEDBACK_MAIL_PASSWORD");

    public bool IsSteamEnabled()
    {
        // Needs both the setting and an initialised platform; enableSteamInEditor is not read
        // here.
        return enableSteam && PlatformManager.Initialized;
    }
}

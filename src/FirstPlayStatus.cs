/// <summary>
/// Empty covers a start-point value of -1 or 0.
/// </summary>
public enum FirstPlayStatus
{
    Empty, //     -1 or 0       Completely empty GameStartPoints
    AnalyticsCheck,
}

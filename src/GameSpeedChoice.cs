/// <summary>
/// Speeds run from FASTEST 0 to SLOWEST 4, so a higher value is slower; MAX is 5.
/// </summary>
public enum GameSpeedChoice
{
    FASTEST,
    FAST,
    NORMAL,
    SLOW,
    SLOWEST,

    MAX
}

/// <summary>
/// Build-wide switches.
/// </summary>
public static class Config
{
    public static bool PIRATING_CHECK = true;
    public static bool DEBUG_KEYS = false;
}

public static class HighscoreHandler
{
    /// <summary>
    /// Static and mutable, so one setting applies process-wide; off by default.
    /// </summary>
    public static bool VERBOSE = false;
}

/// <summary>
/// Builds the options screen.
/// </summary>
public static class OptionsGenerator
{
    public static bool VERBOSE = false;
}

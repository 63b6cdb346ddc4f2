/// <summary>
/// Debug switches, all off in the shipped game. Reached through I, made on first use.
/// </summary>
public class DConfig
{
    public static DConfig I = new DConfig();

    public bool disableCameraPan;
    public bool fakeCloudError;
    public bool researchRandomizerVerbose;
    public bool savedStateVerbose;
    public bool steamVerbose;
    public bool verboseInput;
    public bool zoomVerbose;
}

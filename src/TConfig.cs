/// <summary>
/// Test switches, all off in the shipped game. Reached through I, made on first use.
/// </summary>
public class TConfig
{
    public static TConfig I = new TConfig();

    public bool DebugKeysEnabled;
    public bool EnableZoomInEditor;
    public bool UltraFastPassTurn;
}

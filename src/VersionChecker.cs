/// <summary>
/// The game's version, from its assembly.
/// </summary>
public class VersionChecker
{
    public static VersionChecker I = new VersionChecker();

    public static string GameUniqueVersion => typeof(VersionChecker).Assembly.GetName().Version.ToString();

    public string VersionText => "v" + GameUniqueVersion;
}

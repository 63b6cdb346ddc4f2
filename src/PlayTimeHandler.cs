/// <summary>
/// Seconds played on this profile.
/// </summary>
public class PlayTimeHandler
{
    public float ProfilePlayTime;
}

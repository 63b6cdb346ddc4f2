/// <summary>
/// Which scores to ask for.
/// </summary>
public class HighscoreFilter
{
    public HighscoreSource source;
}

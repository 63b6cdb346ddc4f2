/// <summary>
/// Highscore scope: Personal 0, Friends 1 or Global 2.
/// </summary>
public enum HighscoreSource
{
    Personal,
    Friends,
    Global
}

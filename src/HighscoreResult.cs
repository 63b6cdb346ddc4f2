using System.Collections.Generic;

/// <summary>
/// The scores that arrived, best first.
/// </summary>
public class HighscoreResult
{
    public List<HighScore> scores = new List<HighScore>();
}

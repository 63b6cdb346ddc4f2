/// <summary>
/// A score on the high score board, with its player and rank.
/// </summary>
public class HighScore
{
    public int score;
    public string playerName;
    public int rank;
}

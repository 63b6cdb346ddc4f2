/// <summary>
/// Highscore service contract: post a score, request scores, poll results and flag errors.
/// </summary>
public interface IScoreKeeper
{
    bool FoundError { get; set; }

    void DoPostScore(HighScore highscore);

    void DoGetScores(HighscoreFilter filter, int maxScoresToShow);

    bool TryRetrieveScores(HighscoreResult result);
}

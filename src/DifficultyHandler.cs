/// <summary>
/// The chosen difficulty and the player's mastery level for it.
/// </summary>
public class DifficultyHandler
{
    public DifficultyChoice difficulty = DifficultyChoice.NORMAL;
    public int masteryLevel;

    public DifficultyChoice GetCurrentDifficultyChoice() => difficulty;

    public int CurrentMasteryLevel() => masteryLevel;
}

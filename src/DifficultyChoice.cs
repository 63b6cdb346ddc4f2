/// <summary>
/// Difficulties run from RELAX 0 to IMPOSSIBLE 6; TUTORIAL is set to 10, so MAX becomes 11.
/// </summary>
public enum DifficultyChoice
{
    RELAX,
    EASY,
    NORMAL,
    HARD,
    HARDER,
    VERYHARD,
    IMPOSSIBLE,
    TUTORIAL = 10,
    MAX,
}

/// <summary>
/// Compass directions N, E, S, W run clockwise as 0 to 3, then NONE is 4.
/// </summary>
public enum Direction
{
    N,
    E,
    S,
    W,
    NONE,
}

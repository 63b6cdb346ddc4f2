/// <summary>
/// Selector shapes; any is 0, then row, col, circle, direction and structure.
/// </summary>
public enum GridSelectorType
{
    any,
    row, col, circle, direction, structure
}

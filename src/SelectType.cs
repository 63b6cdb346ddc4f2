/// <summary>
/// Selection states Hover through Switch numbered 0 to 4, then NONE 5.
/// </summary>
public enum SelectType
{
    Hover, Pressed, Selected, Unselected, Switch, NONE
}

using System.Collections.Generic;

/// <summary>
/// Every live focus group, the one focused now, and whether a special focus screen is up.
/// </summary>
public static class FocusGroupStatics
{
    public static bool _actualInSpecialFocus;
    public static bool InSpecialFocus => _actualInSpecialFocus;
    public static InputFocusGroupNonGeneric CurrentlyFocused;
    public static List<InputFocusGroupNonGeneric> AllGroups = new List<InputFocusGroupNonGeneric>();
}

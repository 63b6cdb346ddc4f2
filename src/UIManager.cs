/// <summary>
/// The menu shown outside play, if any.
/// </summary>
public static class UIManager
{
    public static BaseMenu BaseMenu;
}

/// <summary>
/// The on-screen cursor the controller moves.
/// </summary>
public class CursorGui
{
    public bool hiddenForController;
    public bool shown;

    public void Show()
    {
        shown = true;
    }
}

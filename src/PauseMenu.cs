public class PauseMenu
{
    /// <summary>
    /// Starts false, and nothing in this class ever sets either field.
    /// </summary>
    public bool IsOpen;
    public Ref<InputFocusGroupNonGeneric> FocusGroupRef;
}

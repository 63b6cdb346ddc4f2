/// <summary>
/// A menu whose focus group the controller returns to.
/// </summary>
public class BaseMenu
{
    public Ref<InputFocusGroupNonGeneric> FocusGroupRef;
}

/// <summary>
/// A message asking the player to choose; its focus group holds the choices.
/// </summary>
public class ChoiceMessage
{
    public Ref<InputFocusGroupNonGeneric> FocusGroupRef;
}

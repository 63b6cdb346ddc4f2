/// <summary>
/// An icon with a value beside it.
/// </summary>
public class ValuedIconUI : GameUIElement
{
}

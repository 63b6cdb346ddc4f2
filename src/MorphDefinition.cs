/// <summary>
/// Declares no members of its own beyond GameElementDefinition.
/// </summary>
public class MorphDefinition : GameElementDefinition
{
}

/// <summary>
/// Declares no members, so every instance carries no state of its own.
/// </summary>
public class ParameterizedTrait
{
}

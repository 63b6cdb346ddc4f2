/// <summary>
/// Fields typed BSSDefinition, such as curedBSSDef, accept only this kind of definition.
/// </summary>
public class BSSDefinition : GameElementDefinition
{
}

/// <summary>
/// Fields typed CSSDefinition, such as curedCSSDef, accept only this kind of definition.
/// </summary>
public class CSSDefinition : GameElementDefinition
{
}

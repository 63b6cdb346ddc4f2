public class RemoveAllCSSEventEffect : EventEffect
{
    /// <summary>
    /// Typed CSSDefinition, so only CSS definitions can be assigned here.
    /// </summary>
    public CSSDefinition def;
}

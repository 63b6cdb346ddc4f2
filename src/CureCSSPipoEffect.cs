public class CureCSSPipoEffect : EventEffect
{
    /// <summary>
    /// Typed CSSDefinition, so only CSS definitions can be assigned here.
    /// </summary>
    public CSSDefinition curedCSSDef;
}

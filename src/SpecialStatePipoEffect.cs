public class SpecialStatePipoEffect : EventEffect
{
    public CSSDefinition cssDef;
}

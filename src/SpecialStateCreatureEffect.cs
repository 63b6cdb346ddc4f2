public class SpecialStateCreatureEffect : EventEffect
{
    public CSSDefinition cssDefinition;
}

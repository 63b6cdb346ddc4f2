public class SpecialStateTerrainEffect : EventEffect
{
    public BSSDefinition bssDef;
}

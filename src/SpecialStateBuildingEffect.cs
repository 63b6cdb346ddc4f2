public class SpecialStateBuildingEffect : EventEffect
{
    public BSSDefinition bssDef;
}

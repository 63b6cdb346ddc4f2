public class CureBSSBuildingEffect : EventEffect
{
    /// <summary>
    /// Typed BSSDefinition, so only BSS definitions can be assigned here.
    /// </summary>
    public BSSDefinition curedBSSDef;
}

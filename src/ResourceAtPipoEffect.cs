/// <summary>
/// Gives or takes resources at pips: traded resources of given types, or those matching filters.
/// </summary>
public class ResourceAtPipoEffect : EventEffect
{
    public bool tradingResources;
    public ResourceType[] AvailableResTypes;
    public ResourceFilters resourceFilters;
}

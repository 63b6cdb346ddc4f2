/// <summary>
/// Gem sources: ALL is 0, then VIP, Dead, SS, Traits and Production up to 5.
/// </summary>
public enum GemSourceType
{
    ALL, VIP, Dead, SS, Traits, Production
}

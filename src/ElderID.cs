/// <summary>
/// Elder identifiers with explicit, non-contiguous values, so declaration order does not match
/// numeric order.
/// </summary>
public enum ElderID
{
    Matus           = 1,
    Shaman          = 20,
    Captain         = 24,

    Random          = 2,
    Santa = 12,
    Desert = 13,
    China = 53
}

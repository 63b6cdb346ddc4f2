/// <summary>
/// How a mini animation spreads over targets.
/// </summary>
public enum MiniAnimGroupType
{
    Global,         // For Events. flows to the Gobal logic that always works
    AllTogether,    // All together on the same target          : Falling Tree Leaves
    OncePerTarget,  // Same effect on same target               : Scales
}

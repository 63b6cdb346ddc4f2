/// <summary>
/// Six event chain kinds, Scale through Constraint, numbered 0 to 5.
/// </summary>
public enum EventChainType
{
    Scale,
    Direct,
    Relative,
    Logical,
    Organization,
    Constraint
}

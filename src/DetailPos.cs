/// <summary>
/// Five positions, Head through Absolute, numbered 0 to 4; Head is the default.
/// </summary>
public enum DetailPos
{
    Head,
    Hand,
    OverHeadHand,
    Ground,
    Absolute
}

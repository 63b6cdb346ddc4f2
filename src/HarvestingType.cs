/// <summary>
/// Harvest areas None, Sea, Forest and Mountain as 0 to 3; COUNT is 4.
/// </summary>
public enum HarvestingType
{
    None,
    Sea,
    Forest,
    Mountain,
    COUNT
}

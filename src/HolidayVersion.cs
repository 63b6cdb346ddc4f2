/// <summary>
/// Holiday variants: Base 0, then Halloween, Christmas and China.
/// </summary>
public enum HolidayVersion
{
    Base, Halloween, Christmas, China
}

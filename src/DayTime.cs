/// <summary>
/// Turn plus three times of day, numbered 0 to 3; Turn is the default.
/// </summary>
public enum DayTime
{
    Turn,
    Morning,
    Afternoon,
    Night
}

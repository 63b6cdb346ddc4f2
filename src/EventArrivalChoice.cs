/// <summary>
/// Six arrival options, Day through Work, numbered 0 to 5; Day is the default.
/// </summary>
public enum EventArrivalChoice
{
    Day,
    Night,
    Minimum,
    Maximum,
    Any,
    Work
}

/// <summary>
/// WeatherShort is for instant weather animations that are not clouds.
/// </summary>
public enum EventDuration
{
    Instant,
    Temporary,
    Weather,
    Permanent,
    Choice,
    Season,
    Flow,

    // this is a bit forced, but this is for animating instant weather events that are not clouds ...
    WeatherShort,

    InstantGood
}

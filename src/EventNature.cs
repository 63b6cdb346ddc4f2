/// <summary>
/// Nature of an event, which sets how its effect plays out over time.
/// </summary>
public enum EventNature
{
    ScaleFlow,    // Change parameters of long term events (scales only?)
    Weather, // Creates instantaneous effect but can be repeated over time
    Season, // Creates temporary effect that extends seasons
    Risk,
    ToBe,
    Apocalyptic,
    Lucky,
    Minor,

    ApocalypticLucky,
    Choice,
    /// <summary>
    /// Boon covers effects that renew; Boss and Deadly mark the harshest events.
    /// </summary>
    Boon, // Effect that can renew over time.
    Boss, // A strong and powerful effect you might not want to encounter
    Deadly, // Forces ennemies, race assimilation etc..., no fun.
}

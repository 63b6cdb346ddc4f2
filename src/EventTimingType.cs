/// <summary>
/// Splits an event's one-time arrival from its per-turn continuing effects.
/// </summary>
public enum EventTimingType
{
    Appearance, // when the event appears, it does something, might or might not have a threat
    Continuous, // when event effects 'on going' (but with different effects for each turn)
}

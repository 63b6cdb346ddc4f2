/// <summary>
/// Three effect timings: START 0, NEXT_TURNS 1 and ALL_TURNS 2.
/// </summary>
public enum EventEffectTiming
{
    START,
    NEXT_TURNS,
    ALL_TURNS,
}

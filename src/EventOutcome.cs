/// <summary>
/// Event outcome as Positive 0, Negative 1 or Neutral 2; Positive is the default.
/// </summary>
public enum EventOutcome
{
    Positive,
    Negative,
    Neutral
}

/// <summary>
/// Five lowercase severities numbered 0 to 4, with strong as the default.
/// </summary>
public enum EventSeverity
{
    strong,
    simple,
    good,
    apocalyptic,
    minor
}

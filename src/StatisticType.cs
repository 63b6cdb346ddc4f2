/// <summary>
/// Counted statistics; the names are also the platform's stat names.
/// </summary>
public enum StatisticType
{
    N_SCREENSHOTS,
    N_GIFS,
    N_MINUTES_PLAYED,
    N_DAYS_PASSED,
    N_EVENTS_PREVENTED,
    N_EVENTS_PREDICTED,
    N_RESOURCES_PRODUCED,
    N_PIP_DEATHS
}

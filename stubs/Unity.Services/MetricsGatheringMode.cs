// Stands in for Unity.Services.UserReporting.Client.MetricsGatheringMode.
namespace Unity.Services.UserReporting.Client
{
    public enum MetricsGatheringMode
    {
        Disabled
    }
}

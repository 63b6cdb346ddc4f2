// Stands in for Unity.Services.Analytics.AnalyticsService.
namespace Unity.Services.Analytics
{
    public static class AnalyticsService
    {
        public static IAnalyticsService Instance { get; } = new AnalyticsServiceStandIn();
    }
}

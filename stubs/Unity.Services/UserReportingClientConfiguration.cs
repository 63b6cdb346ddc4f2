// Stands in for Unity.Services.UserReporting.Client.UserReportingClientConfiguration.
namespace Unity.Services.UserReporting.Client
{
    public class UserReportingClientConfiguration
    {
        /// <summary>
        /// Arguments are ignored here; Unity keeps them.
        /// </summary>
        public UserReportingClientConfiguration(int maximumEventCount, int maximumMeasureCount, int framesPerMeasure,
            int maximumScreenshotCount, MetricsGatheringMode metricsGatheringMode)
        {
        }
    }
}

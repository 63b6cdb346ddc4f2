// Stands in for Unity.Services.UserReporting.Client.UserReportingClientConfiguration.
namespace Unity.Services.UserReporting.Client
{
    public class UserReportingClientConfiguration
    {
        public int MaximumEventCount { get; }
        public int MaximumMeasureCount { get; }
        public int FramesPerMeasure { get; }
        public int MaximumScreenshotCount { get; }
        public MetricsGatheringMode MetricsGatheringMode { get; }

        public UserReportingClientConfiguration(int maximumEventCount, int maximumMeasureCount, int framesPerMeasure,
            int maximumScreenshotCount, MetricsGatheringMode metricsGatheringMode)
        {
            MaximumEventCount = maximumEventCount;
            MaximumMeasureCount = maximumMeasureCount;
            FramesPerMeasure = framesPerMeasure;
            MaximumScreenshotCount = maximumScreenshotCount;
            MetricsGatheringMode = metricsGatheringMode;
        }
    }
}

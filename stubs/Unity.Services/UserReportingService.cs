// Stands in for Unity.Services.UserReporting.UserReportingService.
namespace Unity.Services.UserReporting
{
    public static class UserReportingService
    {
        public static IUserReporting Instance { get; } = new UserReportingStandIn();
    }
}

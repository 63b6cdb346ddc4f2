// Stands in for the user reporting service behind UserReportingService.Instance: keeps the last configuration.
using System;
using Unity.Services.UserReporting.Client;

namespace Unity.Services.UserReporting
{
    public class UserReportingStandIn : IUserReporting
    {
        public UserReportingClientConfiguration Configuration { get; private set; }

        public void Configure(UserReportingClientConfiguration configuration, Action callback)
        {
            Configuration = configuration;
            callback?.Invoke();
        }
    }
}

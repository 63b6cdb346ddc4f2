// Stands in for the user reporting service behind UserReportingService.Instance: takes the configuration and answers at once.
using System;
using Unity.Services.UserReporting.Client;

namespace Unity.Services.UserReporting
{
    public class UserReportingStandIn : IUserReporting
    {
        public void Configure(UserReportingClientConfiguration configuration, Action callback)
        {
            callback?.Invoke();
        }
    }
}

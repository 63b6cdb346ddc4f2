// Stands in for Unity.Services.UserReporting.IUserReporting.
using System;
using Unity.Services.UserReporting.Client;

namespace Unity.Services.UserReporting
{
    public interface IUserReporting
    {
        void Configure(UserReportingClientConfiguration configuration, Action callback);
    }
}

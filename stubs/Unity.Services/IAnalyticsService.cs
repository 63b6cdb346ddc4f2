// Stands in for Unity.Services.Analytics.IAnalyticsService.
using System.Collections.Generic;

namespace Unity.Services.Analytics
{
    public interface IAnalyticsService
    {
        void CustomData(string eventName, IDictionary<string, object> eventParams);
        void StartDataCollection();
        void StopDataCollection();
    }
}

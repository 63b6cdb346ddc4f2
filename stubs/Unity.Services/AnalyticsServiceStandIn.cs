// Stands in for the analytics service behind AnalyticsService.Instance: records and prints events while data
// collection is on, and drops them while it is off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unity.Services.Analytics
{
    public class AnalyticsServiceStandIn : IAnalyticsService
    {
        public readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();
        public bool DataCollectionStarted;

        public void CustomData(string eventName, IDictionary<string, object> eventParams)
        {
            if (!DataCollectionStarted)
                return;
            var copy = eventParams == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventParams);
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, copy));
            // Printed to the console here; Unity's service uploads events instead.
            Console.WriteLine($"[Analytics] {eventName} {{{string.Join(", ", copy.Select(p => p.Key + "=" + p.Value))}}}");
        }

        public void StartDataCollection()
        {
            DataCollectionStarted = true;
            Console.WriteLine("[Analytics] data collection started");
        }

        public void StopDataCollection()
        {
            DataCollectionStarted = false;
            Console.WriteLine("[Analytics] data collection stopped");
        }
    }
}

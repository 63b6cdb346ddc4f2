// Stand-in for UnityEngine.Analytics.AnalyticsSessionInfo: the session event and a user id made once.
using System;

namespace UnityEngine.Analytics
{
    public static class AnalyticsSessionInfo
    {
        public delegate void SessionStateChanged(AnalyticsSessionState sessionState, long sessionId, long sessionElapsedTime, bool sessionChanged);

        public static event SessionStateChanged sessionStateChanged;

        public static string userId { get; } = Guid.NewGuid().ToString("N");
    }
}

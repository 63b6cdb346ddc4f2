// Stand-in for UnityEngine.Analytics.AnalyticsSessionState: the state the session event hands on; the stand-in raises no session events.
namespace UnityEngine.Analytics
{
    public enum AnalyticsSessionState
    {
    }
}

// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): error events are only logged.
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }

    public static class GameAnalytics
    {
        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            UnityEngine.Debug.Log("GameAnalytics: " + severity + " event: " + message);
        }
    }
}

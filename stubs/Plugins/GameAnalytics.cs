// Stand-in for the GameAnalytics plug-in: each design or progression event is printed, nothing is sent.
using StandIn;

namespace GameAnalyticsSDK
{
    public class GA_Progression
    {
        public enum GAProgressionStatus
        {
            Undefined,
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail,
        }
    }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Engine.Log("[analytics] design " + eventName);
        public static void NewDesignEvent(string eventName, float eventValue) => Engine.Log("[analytics] design " + eventName + " = " + eventValue);
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01) =>
            Engine.Log("[analytics] progression " + status + " " + progression01);
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, int score) =>
            Engine.Log("[analytics] progression " + status + " " + progression01 + " / " + progression02 + " score " + score);
    }
}

namespace MiniJSON { }

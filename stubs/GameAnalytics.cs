// Stand-in for the GameAnalytics SDK, an analytics service: each event is written out.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail, Restart, Rate, More }

    public class GameAnalytics
    {
        static void Send(string text) { Debug.Log("analytics: " + text); }
        public static void Initialize() { Send("initialize"); }
        public static void StartSession() { Send("session start"); }
        public static void EndSession() { Send("session end"); }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01) { Send(status + " " + progression01); }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
        {
            Send(status + " " + progression01 + " " + progression02 + " " + progression03);
        }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score)
        {
            Send(status + " " + progression01 + " " + progression02 + " score " + score);
        }
    }
}

// Stand-in for the GameAnalytics SDK (analytics service): each progression event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02 = null, string progression03 = null)
        {
            Debug.Log("GameAnalytics " + progressionStatus + " " + string.Join(":", progression01, progression02, progression03).TrimEnd(':'));
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            // The real SDK keeps the score separate; here it joins progression02's text.
            NewProgressionEvent(progressionStatus, progression01, progression02 + " score " + score);
        }
    }
}

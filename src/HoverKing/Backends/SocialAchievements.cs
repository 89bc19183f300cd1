/*
 * Reports achievement progress and leaderboard scores through Unity's Social API. Results only
 * reach the log, so callers never learn whether a report succeeded.
 */
using UnityEngine;

namespace GalroVan.HoverKing.Backends
{
    /// <summary>
    /// Achievements and leaderboards of the social platform that AuthorizationServices activated.
    /// </summary>
    public static class SocialAchievements
    {
        public static void ComplatedArchievement(string achievementId, float progress)
        {
            // The float progress widens to the double that ReportProgress takes and is passed on
            // unchanged.
            Social.ReportProgress(achievementId, progress, (bool bSuccess) =>
            {
                Debug.Log(string.Format("SocialAchievements, Achievement : {0}, Progress : {1}, Success : {2}", achievementId, progress, bSuccess));
            });
        }

        public static void UpdateLeaderboard(string leaderboardId, long score)
        {
            // ReportScore takes the score before the board id, the reverse of this method's
            // parameters.
            Social.ReportScore(score, leaderboardId, (bool bSuccess) =>
            {
                Debug.Log(string.Format("SocialAchievements, Leaderboard : {0}, Score : {1}, Success : {2}", leaderboardId, score, bSuccess));
            });
        }
    }
}

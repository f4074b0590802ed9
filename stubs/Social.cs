// Stand-in for the engine's sign-in, leaderboard and achievement service (UnityEngine.Social): the
// local user always signs in; each call prints one "[social]" line and what was reported is kept in
// the public static lists below.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[social] authenticate: success");
                callback(true);
            }
        }

        public static LocalUser localUser = new LocalUser();
        public static List<(string board, long score)> scores = new List<(string board, long score)>();
        public static List<(string id, double progress)> achievements = new List<(string id, double progress)>();
        public static int leaderboardShown;
        public static int achievementsShown;

        /// <summary>
        /// Reports always succeed here and the callback always gets true, even before Authenticate,
        /// while on a real service a report can fail and the callback then gets false.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add((board, score));
            Console.WriteLine("[social] report score " + score + " to " + board);
            callback(true);
        }

        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            achievements.Add((id, progress));
            Console.WriteLine("[social] report progress " + id + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            leaderboardShown++;
            Console.WriteLine("[social] leaderboard: " + (scores.Count == 0 ? "no score" : string.Join(", ", scores.ConvertAll(s => s.board + " " + s.score))));
        }

        public static void ShowAchievementsUI()
        {
            achievementsShown++;
            Console.WriteLine("[social] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.ConvertAll(a => a.id + " " + a.progress.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
        }
    }
}

// Stand-in for the Unity engine (Social and UnityEngine.SocialPlatforms), written for this
// project; not Unity's code. A sign-in service that never reaches a network: it keeps what is
// reported for the session (until Host.Quit) and prints it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity passes this call to the active social platform, which shows its achievements UI. This
    /// stub shows nothing and only logs each reported achievement with the highest progress kept
    /// for it, or "none".
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public string userName
            {
                get { return authenticated ? "Player" : ""; }
            }

            // Signs in at once.
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        private sealed class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        private sealed class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
        }

        private static LocalUser _localUser = new LocalUser();
        private static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        private static readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

        public static ILocalUser localUser
        {
            get { return _localUser; }
        }

        // Keeps the highest progress per achievement while signed in.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            Achievements[achievementID] = Achievements.TryGetValue(achievementID, out double kept) ? Math.Max(kept, progress) : progress;
            Debug.Log("[Social] achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            callback?.Invoke(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            if (!Scores.TryGetValue(board, out List<long> list))
            {
                Scores[board] = list = new List<long>();
            }
            list.Add(score);
            Debug.Log("[Social] score " + board + " " + score);
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("[Social] achievements: " + (Achievements.Count == 0 ? "none"
                : string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture)))));
        }

        public static void ShowLeaderboardUI()
        {
            // Like the achievements call, this shows no leaderboard UI, unlike Unity. It only logs
            // each board's scores in the order they were reported, repeats included.
            Debug.Log("[Social] leaderboards: " + (Scores.Count == 0 ? "none"
                : string.Join(", ", Scores.Select(s => s.Key + " " + string.Join(" ", s.Value)))));
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback?.Invoke(Achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray());
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            List<long> list = Scores.TryGetValue(leaderboardID, out List<long> kept) ? kept : new List<long>();
            callback?.Invoke(list.Select(v => (IScore)new Score { leaderboardID = leaderboardID, value = v }).ToArray());
        }

        // A restart loses the session (Host.Quit).
        internal static void Reset()
        {
            _localUser = new LocalUser();
            Achievements.Clear();
            Scores.Clear();
        }
    }
}

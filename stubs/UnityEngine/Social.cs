/*
 * Stand-in for the platform's sign-in, leaderboard and achievement service behind UnityEngine's
 * Social API (and GameCenterPlatform's achievement reset): an in-memory service on this device.
 * Sign-in succeeds unless refuseSignIn is set; the UIs print that they opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Social {
        /// <summary>Setting: the platform refuses every sign-in.</summary>
        public static bool refuseSignIn;
        /// <summary>Achievement id to percent completed.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly List<SocialPlatforms.Score> scores = new List<SocialPlatforms.Score>();

        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI opened"); }
        public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI opened"); }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            if (localUser.authenticated) {
                scores.RemoveAll(s => s.board == board && s.userID == localUser.id);
                scores.Add(new SocialPlatforms.Score { board = board, userID = localUser.id, value = score });
            }
            callback(localUser.authenticated);
        }

        /// <summary>The board's scores, best first, each with its rank from 1.</summary>
        public static void LoadScores(string board, Action<SocialPlatforms.Score[]> callback) {
            SocialPlatforms.Score[] ranked = scores.Where(s => s.board == board).OrderByDescending(s => s.value).ToArray();
            for (int i = 0; i < ranked.Length; i++) ranked[i].rank = i + 1;
            callback(ranked);
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public class LocalUser {
        public bool authenticated { get; private set; }
        public string id { get { return authenticated ? SystemInfo.deviceUniqueIdentifier : null; } }
        public void Authenticate(Action<bool> callback) {
            authenticated = !Social.refuseSignIn;
            callback(authenticated);
        }
    }

    public class Score {
        internal string board;
        public string userID { get; internal set; }
        public long value { get; internal set; }
        public int rank { get; internal set; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter {
    public class GameCenterPlatform {
        public static void ResetAllAchievements(Action<bool> callback) {
            Social.achievements.Clear();
            callback(true);
        }
    }
}

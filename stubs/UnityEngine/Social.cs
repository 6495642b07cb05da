// Stand-in for the game engine (UnityEngine): UnityEngine.Social and UnityEngine.SocialPlatforms with a local default platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    // The default platform: nobody can sign in, so every report answers false.
    public class Local : ISocialPlatform
    {
        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;

            /// <summary>
            /// Answers false and the user stays signed out, unlike Unity's own Local platform,
            /// whose sign-in succeeds.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null)
                    callback(false);
            }
        }

        private readonly ILocalUser _localUser = new LocalUser();
        public ILocalUser localUser => _localUser;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }

        public void ShowAchievementsUI() => Debug.Log("Achievements UI: no social platform signed in");
        public void ShowLeaderboardUI() => Debug.Log("Leaderboard UI: no social platform signed in");
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        public static ISocialPlatform Active
        {
            get { return _active ?? (_active = new Local()); }
            set { _active = value; }
        }

        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
            => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

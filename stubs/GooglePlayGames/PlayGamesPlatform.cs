// Stand-in for the sign-in service (Google Play Games): a local sign-in with no server; achievement progress
// and scores are kept per id and printed, and only while signed in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

        /// <summary>
        /// Latest progress reported per achievement id (stand-in extra).
        /// </summary>
        public IReadOnlyDictionary<string, double> Progress
        {
            get { return _progress; }
        }

        /// <summary>
        /// Latest score reported per leaderboard id (stand-in extra).
        /// </summary>
        public IReadOnlyDictionary<string, long> Scores
        {
            get { return _scores; }
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Makes the one platform instance Social.Active; later calls reuse it.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (_instance == null)
            {
                _instance = new PlayGamesPlatform();
            }
            Social.Active = _instance;
            return _instance;
        }

        public void SignOut()
        {
            _localUser.SignOut();
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                if (callback != null) callback(false);
                return;
            }

            _progress[achievementID] = progress;
            Debug.Log("Achievement " + achievementID + ": " + progress + "%");
            if (callback != null) callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                if (callback != null) callback(false);
                return;
            }

            _scores[board] = score;
            Debug.Log("Leaderboard " + board + ": " + score);
            if (callback != null) callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements (" + _progress.Count + " reported)");
            foreach (var pair in _progress)
            {
                Debug.Log("  " + pair.Key + ": " + pair.Value + "%");
            }
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards (" + _scores.Count + " reported)");
            foreach (var pair in _scores)
            {
                Debug.Log("  " + pair.Key + ": " + pair.Value);
            }
        }
    }
}

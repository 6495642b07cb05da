/*
 * Posts scores to the active social platform, mapping each Leaderboards.Names value to its Android
 * id in LeaderboardIds. ReportScore is static and uses the instance stored in Awake. Scores are
 * sent only while the user is authenticated; otherwise they are dropped without notice.
 */
using System.Linq;
using System;
using UnityEngine;
using GooglePlayGames;
using System.Security.Cryptography;
using Init.Story;
using UnityEngine.UI;

namespace OnlineServices
{
	public class LeaderboardsConnection : MonoBehaviour
	{
		[Serializable]
		public struct LeaderboardId
		{
			public Leaderboards.Names Name;
			public string AndroidId;
			public string IosId;
		}

		public LeaderboardId[] LeaderboardIds;

		private static LeaderboardsConnection _instance;

		void Awake()
		{
			_instance = this;
		}

		string GetLeaderboardId(Leaderboards.Names leaderboardName)
		{
			// First throws when LeaderboardIds has no entry for the name.
			return LeaderboardIds.First(leaderboard => leaderboard.Name == leaderboardName).AndroidId;
		}

		public void ShowLeaderboardUI()
		{
			Social.ShowLeaderboardUI();
		}

		public static void ReportScore(Leaderboards.Names leaderboardName, long score)
		{
			string leaderboardID = _instance.GetLeaderboardId(leaderboardName);
			_instance.ReportScoreById(leaderboardID, score);
		}

		private void ReportScoreById(string leaderboardID, long score)
		{
			if (SocialServices.IsInitialized())
			{
				try
				{
					Social.ReportScore(score, leaderboardID, success =>
					{
						// The callback only logs whether the post succeeded; failures are not
						// retried.
						Debug.Log((success ? "Successfully posted " : "Error while postiong ") +
								  "score " + score + " for leaderboard " + leaderboardID);
					});
				}
				catch (Exception e)
				{
					Debug.Log("------ ReportScore - EXCEPTION : " + e);
				}
			}
		}
	}

}

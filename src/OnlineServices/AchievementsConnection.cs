/*
 * Sends achievement progress to the active social platform, mapping each Names value to its
 * Android id in AchievementIds. Report sends at once. AddToBatchReport queues progress and keeps
 * the highest percentage per achievement. The queue is flushed one second after Start, then every
 * ten seconds, and on destroy. The static methods go through the instance stored in Awake, so that
 * object must exist.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using GooglePlayGames;

namespace OnlineServices
{
	public class AchievementsConnection : MonoBehaviour
	{
		[Serializable]
		public struct AchievementId
		{
			public Achievements.Names Name;
			public string AndroidId;
			public string IosId;
		}

		public AchievementId[] AchievementIds;

		/// <summary>
		/// Pending reports keyed by achievement, each holding the highest percentage queued since
		/// the last flush.
		/// </summary>
		private readonly Dictionary<Achievements.Names, double> _toReport = new Dictionary<Achievements.Names, double>();

		private static AchievementsConnection _instance;

		// Use this for initialization
		void Awake()
		{
			_instance = this;
		}

		void Start()
		{
			InvokeRepeating("SendBatchReport", 1f, 10f);
		}

		void OnDestroy()
		{
			SendBatchReport();
		}

		#region Helper Methods

		string GetAchievementId(Achievements.Names achievementName)
		{
			// First throws if no entry in AchievementIds has this name.
			return AchievementIds.First(achievement => achievement.Name == achievementName).AndroidId;
		}

		public void ShowAchievementsUI()
		{
			Social.ShowAchievementsUI();
		}

		public static void GetAchievementProgress()
		{

		}

		private void SendBatchReport()
		{
			foreach (var achievementReport in _toReport)
			{
				Report(achievementReport.Key, achievementReport.Value);
			}

			// Cleared after everything is sent, so each queued value goes out once per flush.
			_toReport.Clear();
		}

		public static void AddToBatchReport(Achievements.Names achievementName, double newPercentage = 100)
		{
			if (!_instance._toReport.ContainsKey(achievementName))
			{
				_instance._toReport.Add(achievementName, newPercentage);
				return;
			}

			// A lower percentage never replaces a higher one already queued. For example, 40 then
			// 25 keeps 40.
			if (_instance._toReport[achievementName] < newPercentage)
				_instance._toReport[achievementName] = newPercentage;
		}

		public static void Report(Achievements.Names achievementName, double newPercentage = 100)
		{
			string achievementId = _instance.GetAchievementId(achievementName);
			_instance.ReportById(achievementId, newPercentage);
		}

		private void ReportById(string achievementId, double newPercentage)
		{
			// When the user is not authenticated, nothing is sent and the progress is dropped, not
			// kept.
			if (!SocialServices.IsInitialized())
				return;

			// Exceptions from the platform call are logged instead of propagating.
			try
			{
				Social.ReportProgress(achievementId, newPercentage, success =>
				{
				});
			}
			catch (Exception e)
			{
				Debug.Log("------ ReportScore - EXCEPTION : " + e);
			}
		}

		#endregion
	}
}

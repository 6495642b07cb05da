/*
 * At start, if the user is signed in, posts three scores. The kill and metal counts fetched with
 * false go to TotalKills and MetalCollected. The metal count with default arguments goes to
 * MetalCollectedPerGame.
 */
using UnityEngine;
using UnityEngine.UI;
using Init.Story;

namespace OnlineServices
{
	public class Leaderboards : MonoBehaviour
	{
		public enum Names
		{
			TotalKills = 0,
			MetalCollected = 1,
			MetalCollectedPerGame = 2,
		}

		// Use this for initialization
		void Start()
		{
			if (!SocialServices.IsInitialized())
				return;

			LeaderboardsConnection.ReportScore(Names.TotalKills, Stats.Instance.GetKillCount(false));
			LeaderboardsConnection.ReportScore(Names.MetalCollected, Stats.Instance.GetMetalCount(false));
			LeaderboardsConnection.ReportScore(Names.MetalCollectedPerGame, Stats.Instance.GetMetalCount());
		}
	}
}

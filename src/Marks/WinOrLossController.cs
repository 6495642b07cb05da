/*
 * Ends the game once: lost when the base falls, won when no enemy is left in play nor waiting to
 * spawn. It records the base health left (MainBase.FinalBaseHealth), adds what was recycled to the
 * story (and the level's medal on a win), then raises OnGameEnded.
 */
using Base;
using Enemies;
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class WinOrLossController : MonoBehaviour
	{
		public delegate void GameEndedEvent();
		public static event GameEndedEvent OnGameEnded;

		public bool GameOver { get; private set; }
		public bool Won { get; private set; }

		private void Update()
		{
			if (this.GameOver || MainBase.Instance == null)
				return;

			if (MainBase.Instance.IsDestroyed)
				EndGame(false);
			else if (AllEnemiesBeaten())
				EndGame(true);
		}

		private static bool AllEnemiesBeaten()
		{
			if (YAMGEnemiesSpawn.Instance != null && YAMGEnemiesSpawn.Instance.NbEnemiesWaitingToSpawn > 0)
				return false;

			return FindObjectsOfType<Enemy>().Length == 0;
		}

		private void EndGame(bool won)
		{
			this.GameOver = true;
			this.Won = won;

			MainBase.FinalBaseHealth = MainBase.Instance.HealthPercent;

			if (InGameStory.Instance != null)
			{
				if (won)
					InGameStory.Instance.CurrentLevelCompleted();
				InGameStory.Instance.GameEnded();
			}

			if (OnGameEnded != null)
				OnGameEnded();
		}
	}
}

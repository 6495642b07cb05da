/*
 * At the end of a game, checks the marks beside it and below it: each one obtained is counted in the
 * stats (Stats.AddMark with its id), then OnMarkDistribution gives how many were obtained.
 */
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class MarksGenerator : MonoBehaviour
	{
		public delegate void MarkDistributionEvent(int nbMarks);
		public static event MarkDistributionEvent OnMarkDistribution;

		private void OnEnable()
		{
			WinOrLossController.OnGameEnded += DistributeMarks;
		}

		private void OnDisable()
		{
			WinOrLossController.OnGameEnded -= DistributeMarks;
		}

		private void DistributeMarks()
		{
			var nbMarks = 0;
			foreach (var mark in GetComponentsInChildren<Mark>())
			{
				if (!mark.Obtained())
					continue;

				Stats.Instance.AddMark(mark.Data.Id);
				++nbMarks;
			}

			if (OnMarkDistribution != null)
				OnMarkDistribution(nbMarks);
		}
	}
}

/*
 * Grants the mark when at least one generated truck was left uncollected, so generated minus
 * collected is 1 or more.
 */
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class NoHelpMark : Mark
	{
		public override bool Obtained()
		{
			int nbTrucksGenerated = Stats.Instance.GetTrucksGeneratedCount();
			int nbTrucksPicked = Stats.Instance.GetTrucksCollectedCount();

			return nbTrucksGenerated - nbTrucksPicked >= 1;
		}
	}
}

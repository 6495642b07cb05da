/*
 * Grants the mark once at least one big gun crate was collected.
 */
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class BigGunProMark : Mark
	{
		public override bool Obtained()
		{
			return Stats.Instance.GetBigGunCratesCollected() >= 1;
		}
	}
}

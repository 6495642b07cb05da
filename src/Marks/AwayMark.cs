/*
 * Grants the mark only when no bullet was shot at all.
 */
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class AwayMark : Mark
	{
		public override bool Obtained()
		{
			int nbShots = Stats.Instance.GetBulletShotCount();
			return nbShots == 0;
		}
	}
}

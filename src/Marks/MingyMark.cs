/*
 * Grants the mark once the player did ten or more tilts.
 */
using Init.Story;
using UnityEngine;

namespace Marks
{
	public class MingyMark : Mark
	{
		public override bool Obtained()
		{
			int nbTiltsDone = Stats.Instance.GetTiltsCount();

			return nbTiltsDone >= 10;
		}
	}
}

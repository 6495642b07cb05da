using UnityEngine;
using Player;

namespace Marks
{
	public class SAFanMark : Mark
	{
		public override bool Obtained()
		{
			// With no ability equipped, the mark is never obtained.
			if (SpaceShip.Instance.CurrentSpecialAbility == null)
				return false;

			// Obtained when every round is used up. MaxRounds > 0 excludes empty abilities.
			return SpaceShip.Instance.CurrentSpecialAbility.Rounds == 0 && SpaceShip.Instance.CurrentSpecialAbility.MaxRounds > 0;
		}
	}
}

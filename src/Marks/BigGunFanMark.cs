/*
 * Grants the mark when the ship holds a big gun with a nonzero round capacity and no rounds left.
 * Having no big gun gives false.
 */
using Player;
using UnityEngine;

namespace Marks
{
	public class BigGunFanMark : Mark
	{
		public override bool Obtained()
		{
			if (SpaceShip.Instance.CurrentBigGun == null)
				return false;

			return SpaceShip.Instance.CurrentBigGun.Rounds == 0 && SpaceShip.Instance.CurrentBigGun.MaxRounds > 0;
		}
	}
}

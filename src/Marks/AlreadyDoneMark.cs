/*
 * Grants the mark when the recycler's ammo equals the ship's maximum ammo.
 */
using Init.Story;
using Player;
using Player.Recycler;

namespace Marks
{
	public class AlreadyDoneMark : Mark
	{
		public override bool Obtained()
		{
			return Player.Recycler.Recycler.Instance.Ammo == SpaceShip.Instance.MaxAmmo;
		}
	}
}

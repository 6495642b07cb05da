/*
 * Met only while the ship holds a big gun.
 */
using Player;
using UI.Tutorial.game_specifics.Require;

namespace UI.Tutorial.game_specifics.Require
{
	public class RequireBigGun : SineQuaNon
	{
		public override bool Query()
		{
			return SpaceShip.Instance.CurrentBigGun != null;
		}
	}
}

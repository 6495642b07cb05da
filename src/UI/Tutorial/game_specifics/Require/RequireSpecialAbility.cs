/*
 * Met only while the ship has a special ability equipped.
 */
using Player;
using UI.Tutorial.game_specifics.Require;

namespace UI.Tutorial.game_specifics.Require
{
	public class RequireSpecialAbility : SineQuaNon
	{
		public override bool Query()
		{
			return SpaceShip.Instance.CurrentSpecialAbility != null;
		}
	}
}

/*
 * Met only while the ship is not connected.
 */
using Player;
using UI.Tutorial.game_specifics.Require;

namespace UI.Tutorial.game_specifics.Require
{
	public class RequireDisconnected : SineQuaNon
	{
		public override bool Query()
		{
			return SpaceShip.Instance.IsConnected == false;
		}
	}
}

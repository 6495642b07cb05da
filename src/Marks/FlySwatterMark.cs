/*
 * Grants the mark when every kill counted was a Moskito or a Moskitor.
 */
using UnityEngine;
using Init.Story;
using Enemies;

namespace Marks
{
	public class FlySwatterMark : Mark
	{
		public override bool Obtained()
		{
			int nbDaddyLongLegsKilled = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskito);
			int nbMosquitorKilled = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskitor);

			nbDaddyLongLegsKilled += nbMosquitorKilled;
			int killCount = Stats.Instance.GetKillCount();

			// The > 0 check stops a game with no kills from passing, since 0 == 0.
			return nbDaddyLongLegsKilled == killCount && nbDaddyLongLegsKilled > 0;
		}
	}
}

/*
 * Grants this level when collected ammo lies in [NbAmmoNeeded, NbAmmoForNextLevel), so only one
 * level of the mark matches.
 */
using Init.Story;

namespace Marks
{
	public class GreedyMark : Mark
	{
		public int NbAmmoNeeded;
		public int NbAmmoForNextLevel;

		public override bool Obtained()
		{
			int nbAmmoCollected = Stats.Instance.GetAmmoCollected();
			return nbAmmoCollected >= NbAmmoNeeded && nbAmmoCollected < NbAmmoForNextLevel;
		}
	}
}

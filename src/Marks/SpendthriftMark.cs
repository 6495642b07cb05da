using Init.Story;

namespace Marks
{
	public class SpendthriftMark : Mark
	{
		public override bool Obtained()
		{
			int nbSurvivedZeroAmmo = Stats.Instance.GetZeroAmmo();

			// Obtained when the player survived at zero ammo at least once.
			return nbSurvivedZeroAmmo > 0;
		}
	}
}

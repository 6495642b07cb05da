using Init.Story;
using Player;

namespace Marks
{
	public class SpecialBulletMark : Mark
	{
		public BulletPool.BulletType BulletType;

		public override bool Obtained()
		{
			int nbTruckCratesPicked = Stats.Instance.GetTrucksCollectedCount(BulletType);
			// Obtained when any truck crate of the chosen bullet type was picked up.
			return nbTruckCratesPicked > 0;
		}
	}
}

/*
 * Grants this level when the wall took no damage and the damage count lies in [MinDamageAmount,
 * MinDamageAmountNextLevel).
 */
using Init.Story;

namespace Marks
{
	public class ProtectorMark : Mark
	{
		public int MinDamageAmount;
		public int MinDamageAmountNextLevel;

		public override bool Obtained()
		{
			int nbDamageMade = Stats.Instance.GetDamageCount();
			return Stats.Instance.GetWallDamage() == 0 && nbDamageMade >= MinDamageAmount && nbDamageMade < MinDamageAmountNextLevel;
		}
	}
}

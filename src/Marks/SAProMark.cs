using Init.Story;

namespace Marks
{
	public class SAProMark : Mark
	{
		public override bool Obtained()
		{
			// Obtained when at least one ability crate was collected.
			return Stats.Instance.GetSpecialAbilityCratesCollected() >= 1;
		}
	}
}

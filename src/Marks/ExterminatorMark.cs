/*
 * Grants the mark when the "EXTERMINATION" in-game bonus was taken two or more times.
 */
using Init.Story;

namespace Marks
{
	public class ExterminatorMark : Mark
	{
		public override bool Obtained()
		{
			int nbExterminationBonusTaken = Stats.Instance.GetInGameBonusCount("EXTERMINATION");

			return nbExterminationBonusTaken >= 2;
		}
	}
}

using Init.Story;

namespace Marks
{
	public class SerialKillerMark : Mark
	{
		public override bool Obtained()
		{
			int nbMassacreBonusTaken = Stats.Instance.GetInGameBonusCount("MASSACRE");

			// Needs the MASSACRE bonus taken at least twice.
			return nbMassacreBonusTaken >= 2;
		}
	}
}

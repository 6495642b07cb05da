using Init.Story;

namespace Marks
{
	public class SniperMark : Mark
	{
		public int ShotsNeeded;
		public int ShotsForNextLevel;

		public override bool Obtained()
		{
			int maxStreak = Stats.Instance.GetMaxStreak();
			// A half-open streak range, so only one tier matches.
			return maxStreak >= ShotsNeeded && maxStreak < ShotsForNextLevel;
		}
	}
}

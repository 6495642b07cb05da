/*
 * Grants the mark when the main base ended below 25 health.
 */
namespace Marks
{
	public class JustInTimeMark : Mark
	{
		public override bool Obtained()
		{
			return Base.MainBase.FinalBaseHealth < 25f;
		}
	}
}

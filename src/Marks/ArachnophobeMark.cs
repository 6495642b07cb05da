using Enemies;
using Init.Story;

namespace Marks
{
	public class ArachnophobeMark : Mark
	{
		public override bool Obtained()
		{
			int spiderMammaPerfectCount = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.SpiderMama);
			int nbSShot = Stats.Instance.GetSpiderMamaPerfectCount();

			// Needs more than 3 SpiderMama kills, with perfect kills at least half of them.
			return 2 * nbSShot >= spiderMammaPerfectCount && spiderMammaPerfectCount > 3;
		}
	}
}

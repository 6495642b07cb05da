/*
 * Grants the mark when more than three spider mamas were killed and perfect kills are at least
 * half of them. For example, 4 kills need 2 perfect ones.
 */
using Enemies;
using Init.Story;

namespace Marks
{
	public class ArachnophobeMark : Mark
	{
		public override bool Obtained()
		{
			int nbSpiderMamaKilled = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.SpiderMama);
			int nbPerfectKills = Stats.Instance.GetSpiderMamaPerfectCount();

			return 2 * nbPerfectKills >= nbSpiderMamaKilled && nbSpiderMamaKilled > 3;
		}
	}
}

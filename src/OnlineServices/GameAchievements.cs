/*
 * Listens to gameplay events and reports matching achievements straight to AchievementsConnection.
 * Some handlers report unconditionally. Others first check a condition: five enemies in one
 * explosion, thirty baby spiders in one napalm cloud, the acid effect, a frozen Moskitor attacking
 * the wall, ten marks, or the share of bonuses taken at game end.
 */
using Boss.Moskitor;
using Enemies;
using Init.Story;
using Marks;
using Player.BigGuns;
using Player.Cannon.Bullets;
using Player.SpecialAbilities;
using Player.SpecialAbilities.NapalmShot;
using Player.SpecialAbilities.SuperFreeze;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnlineServices
{
	public class GameAchievements : Achievements
	{
		/// <summary>
		/// Every subscription to a static event here is paired with a removal in OnDestroy; without
		/// it, the events would keep calling these handlers after the object is gone.
		/// </summary>
		void Start()
		{
			NapalmCloud.OnNapalmCloudEnded += NapalmReporter;
			SuperFreeze.OnFreeze += TimeFreezeReporter;
			MarksGenerator.OnMarkDistribution += GameMarksReporter;
			WinOrLossController.OnGameEnded += GameEndReporter;
			ABigGun.OnBigGunCrateEarned += BigGunCrateEarnedReported;
			ASpecialAbility.OnAbilityCrateEarned += AbilityCrateEarnedReported;
			ExplosiveBullet.OnExplosion += ExplosionReport;
			DOTEffect.OnEnemyKilledByDOT += DamageOverTimeReport;
			PiercingBullet.OnShieldPierced += ShieldPiercedReport;
			DumDumBullet.OnEnemyKickedBack += DumDumReport;
		}

		void OnDestroy()
		{
			if (NapalmCloud.OnNapalmCloudEnded != null)
				NapalmCloud.OnNapalmCloudEnded -= NapalmReporter;
			SuperFreeze.OnFreeze -= TimeFreezeReporter;
			MarksGenerator.OnMarkDistribution -= GameMarksReporter;
			WinOrLossController.OnGameEnded -= GameEndReporter;
			ABigGun.OnBigGunCrateEarned -= BigGunCrateEarnedReported;
			ASpecialAbility.OnAbilityCrateEarned -= AbilityCrateEarnedReported;
			ExplosiveBullet.OnExplosion -= ExplosionReport;
			DOTEffect.OnEnemyKilledByDOT -= DamageOverTimeReport;
			PiercingBullet.OnShieldPierced -= ShieldPiercedReport;
			DumDumBullet.OnEnemyKickedBack -= DumDumReport;
		}

		private static void DumDumReport()
		{
			AchievementsConnection.Report(Names.Ram);
		}

		private static void ShieldPiercedReport()
		{
			AchievementsConnection.Report(Names.Archer);
		}

		/// <summary>
		/// Only the acid effect counts; kills by other damage-over-time effects are ignored.
		/// </summary>
		private static void DamageOverTimeReport(string dotEffectName)
		{
			if (dotEffectName == AcidBullet.EffectName)
				AchievementsConnection.Report(Names.Chemist);
		}

		private static void ExplosionReport(int nbEnemiesTouched)
		{
			if (nbEnemiesTouched >= 5)
				AchievementsConnection.Report(Names.DemolitionMan);
		}

		private static void BigGunCrateEarnedReported(ABigGun.BigGunType bigGunType)
		{
			AchievementsConnection.Report(Names.HeavyWeapon);
		}

		private static void AbilityCrateEarnedReported(ASpecialAbility.SpecialAbilities abilityType)
		{
			AchievementsConnection.Report(Names.HighSkills);
		}

		private static void NapalmReporter(Dictionary<Enemy.EnemiesTypes, int> affectedCount)
		{
			// ContainsKey guards the indexer, which would throw for a missing key.
			if (affectedCount.ContainsKey(Enemy.EnemiesTypes.SpiderBaby) && affectedCount[Enemy.EnemiesTypes.SpiderBaby] >= 30)
				AchievementsConnection.Report(Names.SpiderSquasher);
		}

		private static void TimeFreezeReporter(Enemy[] frozenEnemies)
		{
			// SingleOrDefault throws if more than one frozen enemy is a Moskitor. With none,
			// moskitor is null and nothing is reported.
			Moskitor moskitor = frozenEnemies.SingleOrDefault(frozenEnemy => frozenEnemy.Type == Enemy.EnemiesTypes.Moskitor) as Moskitor;
			if (moskitor != null && moskitor.CurrentBehaviour == Boss.ABoss.State.AttackingWall)
				AchievementsConnection.Report(Names.CantTouchThis);
		}

		private static void GameMarksReporter(int nbMarks)
		{
			if (nbMarks >= 10)
				AchievementsConnection.Report(Names.Marksman);
		}

		private static void GameEndReporter()
		{
			// Bonus counts are fetched with false and then summed across all bonus names.
			Dictionary<string, int> allBonusesTaken = Stats.Instance.GetAllInGameBonusCount(false);
			double nbBonusTaken = allBonusesTaken.Sum(pair => pair.Value);
			// Progress is the percentage of 10000 bonuses. For example, 2500 taken reports 25.
			AchievementsConnection.Report(Names.BonusCollector, 100 * nbBonusTaken / 10000);
		}
	}
}

using UnityEngine;
using Enemies;

namespace Player.Cannon.Bullets
{
	public class AcidBullet : Bullet
	{
		public const string EffectName = "Acid";

		public int Duration;
		public int Damage;
		public float Interval;
		public GameObject EffectPrefab;

		/// <summary>
		/// Tick damage is scaled by the same BonusHitFactor as the impact.
		/// </summary>
		protected override float HitSomething (TakeHits something)
		{
			this.BounceIfNecessary(something);

			// Shields bounce bullets,
			// but only after being hit
			if (something.BounceBullets)
			{
				something.Touched(this.HitPoints);
				return 0;
			}

			// Hit Something
			float damage = something.Touched(this.HitPoints);

			// Apply damage over time if still alive
			if (something.HitPoints > 0)
				DOTEffect.ApplyDOT(EffectName, something, this.Duration, this.Damage * Bullet.BonusHitFactor, this.Interval, 0.2f, this.EffectPrefab);

			return damage;
		}

	}
}

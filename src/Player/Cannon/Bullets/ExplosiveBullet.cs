/*
 * Damages like a regular shot on contact. When its hit points run out, it detonates the
 * TriggerExplosion on the same object and reports how many enemies the blast touched through the
 * static OnExplosion.
 */
using UnityEngine;
using Enemies;

namespace Player.Cannon.Bullets
{
	public class ExplosiveBullet : Bullet
	{
		public delegate void ExplosionZoneDamageHandler(int nbEnemiesTouched);
		public static event ExplosionZoneDamageHandler OnExplosion;

		private TriggerExplosion _explosion;

		void Start()
		{
			this._explosion = GetComponent<TriggerExplosion>();
		}

		protected override float HitSomething (TakeHits something)
		{
			this.BounceIfNecessary(something);

			// A reflecting target still receives the hit, but returning 0 keeps the bullet's hit
			// points intact after the bounce.
			if (something.BounceBullets)
			{
				something.Touched(this.HitPoints);
				return 0;
			}

			var damage = something.Touched(this.HitPoints);

			return damage;
		}

		protected override void BulletDestroyed ()
		{
			this._explosion.DamageInBoomFactor *= Bullet.BonusHitFactor;
			this._explosion.Explode(delegate(int nbEnemiesTouched)
			{
				if (ExplosiveBullet.OnExplosion != null)
					ExplosiveBullet.OnExplosion.Invoke(nbEnemiesTouched);
			});
		}
	}
}

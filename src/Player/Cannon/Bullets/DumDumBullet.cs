/*
 * Damages the target, pushes it back by Strength (also pushing its parent Enemy when it reflects
 * bullets), bounces off reflecting targets, and raises the static OnEnemyKickedBack after every
 * hit.
 */
using UnityEngine;
using Enemies;

namespace Player.Cannon.Bullets
{
	public class DumDumBullet : Bullet
	{
		public delegate void OnEnemyKickedBackHandler();
		public static event OnEnemyKickedBackHandler OnEnemyKickedBack;

		public int Strength;

		protected override float HitSomething(TakeHits something)
		{
			this.BounceIfNecessary (something);
			
			if (something.BounceBullets)
				something.GetComponentInParent<Enemy>().Kickback(this.Strength);		

			// Unlike the other bullet kinds, damage from a reflecting target is returned too, so
			// the bullet still loses hit points on a shield.
			var damage = something.Touched (this.HitPoints);
			something.Kickback (this.Strength);

			if (DumDumBullet.OnEnemyKickedBack != null)
				DumDumBullet.OnEnemyKickedBack ();

			return damage;
		}
	}
}

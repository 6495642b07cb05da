/*
 * Bounces off reflecting targets, which still receive the hit but cost the bullet nothing, while
 * other targets take damage that is also subtracted from the bullet.
 */
using UnityEngine;
using Enemies;

namespace Player.Cannon.Bullets
{
	public class RegularBullet : Bullet
	{
		protected override float HitSomething (TakeHits something)
		{
			this.BounceIfNecessary (something);

			if (!something.BounceBullets)
				return something.Touched (this.HitPoints);

			something.Touched(this.HitPoints);
			return 0;
		}
	}
}

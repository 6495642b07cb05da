/*
 * Passes straight through reflecting targets without damaging them, bouncing, or losing hit
 * points, raising the static OnShieldPierced instead; other targets take normal damage.
 */
using UnityEngine;
using Enemies;

namespace Player.Cannon.Bullets
{
	public class PiercingBullet : Bullet
	{
		public delegate void OnShieldPiercedHandler();
		public static event OnShieldPiercedHandler OnShieldPierced;

		protected override float HitSomething (TakeHits something)
		{
			if (something.BounceBullets && OnShieldPierced != null)
				OnShieldPierced ();

			return something.BounceBullets ? 0 : something.Touched(this.HitPoints);
		}
	}
}

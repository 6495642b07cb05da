/*
 * Base of the ship's big guns; Rounds, Fire and Reload come from ARoundsWeapon.
 * A big gun crate (Reload) raises OnBigGunCrateEarned.
 */

namespace Player.BigGuns
{
	public abstract class ABigGun : ARoundsWeapon
	{
		public enum BigGunType
		{
			NONE,
			SUPERSHOT,
			TESLA_GUN,
			LASER_GUN,
			VULCAIN_GUN,
			ATOMIC_NODE,
		}

		public delegate void BigGunCrateEarnedEvent(BigGunType bigGunType);
		public static event BigGunCrateEarnedEvent OnBigGunCrateEarned;

		/// <summary>
		/// The gun the player takes into the next game.
		/// </summary>
		public static BigGunType SelectedBigGun = BigGunType.NONE;

		public BigGunType Type;

		protected override void CrateEarned()
		{
			if (OnBigGunCrateEarned != null)
				OnBigGunCrateEarned(this.Type);
		}
	}
}

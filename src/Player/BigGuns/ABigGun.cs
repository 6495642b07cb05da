/*
 * Base of the ship's big guns. A gun starts full (Rounds = MaxRounds); each Fire spends one round.
 * Rounds come back only from big gun crates (Reload), which raises OnBigGunCrateEarned.
 */
using UnityEngine;

namespace Player.BigGuns
{
	public abstract class ABigGun : MonoBehaviour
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
		public int MaxRounds;

		public int Rounds { get; private set; }

		protected void Awake()
		{
			this.Rounds = this.MaxRounds;
		}

		/// <summary>
		/// Adds a crate's rounds, never above MaxRounds.
		/// </summary>
		public void Reload(int nb)
		{
			this.Rounds = Mathf.Min(this.Rounds + nb, this.MaxRounds);

			if (OnBigGunCrateEarned != null)
				OnBigGunCrateEarned(this.Type);
		}

		/// <summary>
		/// False, and nothing shot, when no round is left.
		/// </summary>
		public bool Fire()
		{
			if (this.Rounds <= 0)
				return false;

			--this.Rounds;
			Shoot();
			return true;
		}

		protected abstract void Shoot();
	}
}

/*
 * Base of the ship's big guns and special abilities. A weapon starts full (Rounds = MaxRounds);
 * each Fire spends one round. Rounds come back only from crates (Reload), which tells CrateEarned.
 */
using UnityEngine;

namespace Player
{
	public abstract class ARoundsWeapon : MonoBehaviour
	{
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
			CrateEarned();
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

		protected abstract void CrateEarned();

		protected abstract void Shoot();
	}
}

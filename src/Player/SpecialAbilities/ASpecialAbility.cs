/*
 * Base of the ship's special abilities. An ability starts full (Rounds = MaxRounds); each Fire
 * spends one round. Rounds come back only from ability crates (Reload), which raises
 * OnAbilityCrateEarned.
 */
using UnityEngine;

namespace Player.SpecialAbilities
{
	public abstract class ASpecialAbility : MonoBehaviour
	{
		public enum SpecialAbilities
		{
			NONE,
			TIMEFREEZE,
			JAMMER,
			BLAST,
			NAPALM,
		}

		public delegate void AbilityCrateEarnedEvent(SpecialAbilities abilityType);
		public static event AbilityCrateEarnedEvent OnAbilityCrateEarned;

		/// <summary>
		/// The ability the player takes into the next game.
		/// </summary>
		public static SpecialAbilities SelectedSpecialAbility = SpecialAbilities.NONE;

		public SpecialAbilities Type;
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

			if (OnAbilityCrateEarned != null)
				OnAbilityCrateEarned(this.Type);
		}

		/// <summary>
		/// False, and nothing used, when no round is left.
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

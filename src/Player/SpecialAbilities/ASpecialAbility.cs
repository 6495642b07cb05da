/*
 * Base of the ship's special abilities; Rounds, Fire and Reload come from ARoundsWeapon.
 * An ability crate (Reload) raises OnAbilityCrateEarned.
 */

namespace Player.SpecialAbilities
{
	public abstract class ASpecialAbility : ARoundsWeapon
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

		protected override void CrateEarned()
		{
			if (OnAbilityCrateEarned != null)
				OnAbilityCrateEarned(this.Type);
		}
	}
}

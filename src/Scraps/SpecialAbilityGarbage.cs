/*
 * Crate of NbSpecialAbilityAmmo rounds for the equipped special ability.
 */
namespace Scraps
{
	public class SpecialAbilityGarbage : AGarbage
	{
		public int NbSpecialAbilityAmmo;

		protected override void HandToRecycler()
		{
			Player.Recycler.Recycler.Instance.Recycle(this);
		}
	}
}

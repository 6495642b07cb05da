/*
 * Scrap of ammunition: NbAmmo rounds for the gun and NbMetalFragment fragments of metal.
 */
namespace Scraps
{
	public class AmmoGarbage : AGarbage
	{
		public int NbAmmo;
		public int NbMetalFragment;

		protected override void HandToRecycler()
		{
			Player.Recycler.Recycler.Instance.Recycle(this);
		}
	}
}

/*
 * Crate of NbBigGunAmmo rounds for the equipped big gun.
 */
namespace Scraps
{
	public class BigGunGarbage : AGarbage
	{
		public int NbBigGunAmmo;

		protected override void HandToRecycler()
		{
			Player.Recycler.Recycler.Instance.Recycle(this);
		}
	}
}

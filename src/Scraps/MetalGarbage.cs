/*
 * Scrap of NbMetal whole units of metal.
 */
namespace Scraps
{
	public class MetalGarbage : AGarbage
	{
		public int NbMetal;

		protected override void HandToRecycler()
		{
			Player.Recycler.Recycler.Instance.Recycle(this);
		}
	}
}

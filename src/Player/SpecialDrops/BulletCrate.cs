/*
 * Truck crate of special bullets: the recycler switches the gun to BulletType (flare tinted
 * BulletColor) for AmountCarried rounds.
 */
using UnityEngine;

namespace Player.SpecialDrops
{
	public class BulletCrate : MonoBehaviour
	{
		public BulletPool.BulletType BulletType;
		public Color BulletColor;
		public int AmountCarried;
	}
}

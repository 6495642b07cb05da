/*
 * Creates a fixed number of disabled instances of each bullet prefab at Start, parents them under
 * a storage object created beneath World, and hands them out in round-robin order. A bullet is
 * requested either for CurrentType or explicitly for Vulcain. Both requests advance one shared
 * cursor, so drawing from one type also moves the position used for every other type. Bullets are
 * returned still inactive, and the cursor wraps without checking whether the chosen instance is
 * currently active.
 */
using System.Collections.Generic;
using UnityEngine;
using Player.Cannon.Bullets;

namespace Player
{
	public class BulletPool : MonoBehaviour
	{
		public enum BulletType
		{
			/// <summary>
			/// None has no pool, so requesting a bullet while CurrentType is None makes the
			/// dictionary indexer throw KeyNotFoundException.
			/// </summary>
			None,
			Regular,
			Acid,
			Explosive,
			Piercing,
			DumDum,
			Vulcain,
			Ice,
		}

		public GameObject World;

		public BulletType CurrentType { get; set; }
		
		/// <summary>
		/// Sets the length of every pool array and the point at which _currentIndex wraps; with 0,
		/// the first request indexes past an empty array and throws.
		/// </summary>
		public int NbInEachPool;
		public GameObject RegularBulletPrefab;
		public GameObject AcidBulletPrefab;
		public GameObject ExplosiveBulletPrefab;
		public GameObject PiercingBulletPrefab;
		public GameObject DumDumBulletPrefab;
		public GameObject VulcainBulletPrefab;
		public GameObject IceBulletPrefab;

		private GameObject _poolStorage;
		private Dictionary<BulletType, Bullet[]> _pools;

		/// <summary>
		/// A single cursor for all types, so with 3 per pool, taking Regular, Vulcain, Regular
		/// hands out Regular[0], Vulcain[1], Regular[2].
		/// </summary>
		private int _currentIndex = 0;

		// Use this for initialization
		private void Start()
		{
			_poolStorage = new GameObject
			{
				name = "BulletPoolStorage"
			};

			// World must be assigned before Start runs, since its transform becomes the storage
			// object's parent.
			_poolStorage.transform.parent = this.World.transform;

			_pools = new Dictionary<BulletType, Bullet[]>
			{
				{ BulletType.Regular, InstantiatePool(RegularBulletPrefab) },
				{ BulletType.Acid, InstantiatePool(AcidBulletPrefab) },
				{ BulletType.Explosive, InstantiatePool(ExplosiveBulletPrefab) },
				{ BulletType.Piercing, InstantiatePool(PiercingBulletPrefab) },
				{ BulletType.DumDum, InstantiatePool(DumDumBulletPrefab) },
				{ BulletType.Vulcain, InstantiatePool(VulcainBulletPrefab) },
				{ BulletType.Ice, InstantiatePool(IceBulletPrefab) },
			};
		}

		private Bullet[] InstantiatePool(GameObject prefab)
		{
			Bullet[] bullets = new Bullet[this.NbInEachPool];
			for (int i = 0; i < this.NbInEachPool; ++i)
			{
				// The prefab must carry a Bullet component, or the array slot holds null and the
				// next line throws.
				bullets[i] = Instantiate(prefab).GetComponent<Bullet>();
				// For an active prefab, Bullet's OnEnable already ran once inside Instantiate and
				// marked it ready, so the caller's later SetActive(true) is counted as a real
				// shot.
				bullets[i].gameObject.SetActive(false);
				bullets[i].gameObject.transform.parent = this._poolStorage.transform;
			}

			return bullets;
		}

		public Bullet GetBullet()
		{
			return GetBullet(this.CurrentType);
		}

		public Bullet GetVulcainBullet()
		{
			return GetBullet(BulletType.Vulcain);
		}

		private Bullet GetBullet(BulletType type)
		{
			var bullet = this._pools[type][this._currentIndex];

			++this._currentIndex;
			// Wraps the cursor, for example with 3 per pool it goes 0, 1, 2, 0.
			if (this._currentIndex == this.NbInEachPool)
				this._currentIndex = 0;

			// Avoids bullets from starting out rotated,
			// since they are initialized with their parent's rotation,
			// which is rotated.
			bullet.transform.rotation = Quaternion.identity;

			return bullet;
		}
	}
}

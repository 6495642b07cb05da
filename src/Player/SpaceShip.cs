/*
 * The player's ship. It carries the equipped big gun and special ability (picked among the
 * components of its children by EquipWeapons), forwards the bullet type to the bullet pool, and is
 * connected to the base while it sits in the reload zone, where the recycler is open. The tutorial
 * removes the reload zone (NoReloadZone) and brings it back (ResetReloadZone).
 */
using Player.BigGuns;
using Player.SpecialAbilities;
using UnityEngine;

namespace Player
{
	public class SpaceShip : MonoBehaviour
	{
		public static SpaceShip Instance { get; private set; }

		public BulletPool BulletPool;
		public GameObject ReloadZone;

		private BulletPool.BulletType _currentBulletType = BulletPool.BulletType.Regular;

		public ABigGun CurrentBigGun { get; private set; }
		public ASpecialAbility CurrentSpecialAbility { get; private set; }
		public bool IsConnected { get; private set; }

		/// <summary>
		/// The recycler's capacity, set by the AmmoCapacity upgrade.
		/// </summary>
		public int MaxAmmo
		{
			get { return Recycler.Recycler.Instance.AmmoCapacity; }
		}

		public BulletPool.BulletType CurrentBulletType
		{
			get { return this._currentBulletType; }
			set
			{
				this._currentBulletType = value;
				if (this.BulletPool != null)
					this.BulletPool.CurrentType = value;
			}
		}

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Enables the children's gun and ability of the given types and disables the others; with
		/// NONE or no match, the ship has none (null).
		/// </summary>
		public void EquipWeapons(ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities specialAbility)
		{
			this.CurrentBigGun = null;
			foreach (var gun in GetComponentsInChildren<ABigGun>())
			{
				gun.enabled = bigGun != ABigGun.BigGunType.NONE && gun.Type == bigGun && this.CurrentBigGun == null;
				if (gun.enabled)
					this.CurrentBigGun = gun;
			}

			this.CurrentSpecialAbility = null;
			foreach (var ability in GetComponentsInChildren<ASpecialAbility>())
			{
				ability.enabled = specialAbility != ASpecialAbility.SpecialAbilities.NONE && ability.Type == specialAbility && this.CurrentSpecialAbility == null;
				if (ability.enabled)
					this.CurrentSpecialAbility = ability;
			}
		}

		public void ResetReloadZone()
		{
			this.ReloadZone.SetActive(true);
		}

		/// <summary>
		/// Without a reload zone the ship cannot stay connected.
		/// </summary>
		public void NoReloadZone()
		{
			this.ReloadZone.SetActive(false);
			Disconnect();
		}

		private void OnTriggerEnter2D(Collider2D coll)
		{
			if (this.IsConnected || coll.gameObject != this.ReloadZone || !this.ReloadZone.activeInHierarchy)
				return;

			this.IsConnected = true;
			Recycler.Recycler.Instance.Open();
		}

		private void OnTriggerExit2D(Collider2D coll)
		{
			if (coll.gameObject == this.ReloadZone)
				Disconnect();
		}

		private void Disconnect()
		{
			if (!this.IsConnected)
				return;

			this.IsConnected = false;
			Recycler.Recycler.Instance.Close();
		}
	}
}

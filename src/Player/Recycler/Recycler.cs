/*
 * Singleton that holds the cannon's ammunition and converts collected pickups into ammo, metal,
 * gems and refills for the ship's other weapons. Each Recycle overload handles one pickup kind by
 * playing a sound, updating counts, and triggering a popup notification. Shoot spends a round and
 * counts down special rounds, switching back to regular bullets when they run out. The metal and
 * gem totals persist in PlayerPrefs through static properties whose setters forward increases to
 * Stats. Open and Close drive the reload label, which Update rewrites every frame.
 */
using UnityEngine;
using Scraps;
using Player.SpecialDrops;
using Player;
using Init.Story;
using UnityEngine.UI;
using Player.Cannon.Bullets;
using System;
using System.Linq;

namespace Player.Recycler
{
	public class Recycler : MonoBehaviour
	{
		/// <summary>
		/// Seeded with empty delegates, so they can be invoked without a null check even with no
		/// subscribers.
		/// </summary>
		public event Action OnAmmoReloaded = delegate { };
		public event Action OnAmmoEmpty = delegate { };
		public event Action<BulletPool.BulletType, Color> OnAmmoTypeChanged = delegate { };
		public event Action<int> OnMetalRecycled = delegate { };
		public event Action<int> OnGemsRecycled = delegate { };

		public int AmmoCapacity;
		public int InitialAmmo;
		public Text CurrentReloadLabel;

		/// <summary>
		/// Ammo gathered since the last Open, counted before clamping and shown as "+n" in the
		/// reload label.
		/// </summary>
		private int _currentReload = 0;
		/// <summary>
		/// Once set by SetInfiniteAmmo it stays set; only Start clears it.
		/// </summary>
		private bool _infiniteAmmo;

		private Animator _currentReloadTween;

		public Color ColorWhenReloading;
		public Color ColorWhenBurningAmmo;

		public Animator RecycledMetalNotif;
		public TextMesh RecycledMetalNotifCount;

		public Animator RecycledGemsNotif;
		public TextMesh RecycledGemsNotifCount;

		public GameObject RecycledBigGunNotif;
		public TextMesh RecycledBigGunNotifCount;

		public GameObject RecycledSpecialAmmoNotif;
		public TextMesh RecycledSpecialAmmoNotifCount;

		public SpriteRenderer GunFlareSprite;

		[Tooltip("Number of scraps needed for one unit of recycled metal")]
		public float RecycleBatchSize;

		/// <summary>
		/// Fragment carry between CollectMetal calls. Reset seeds it with one full batch, so with a
		/// batch size of 10, collecting 3 fragments gives 13, which is 1 unit with 3 left over.
		/// </summary>
		private float _currentRecycleBatch;
		/// <summary>
		/// Running total shown in the metal popup; Open clears it.
		/// </summary>
		private float _currentMetalRecycled;

		/// <summary>
		/// Reset and ReloadAmmo clamp this to AmmoCapacity, but a BulletCrate adds to it without a
		/// clamp.
		/// </summary>
		public int Ammo { get; private set; }
		public int SpecialAmmoRoundsLeft { get; private set; }
		public static Recycler Instance { get; private set; }

		public static int MetalRecycled { 
			get
			{
				return PlayerPrefs.GetInt("MetalRecycled", 0); 
			}
			set 
			{
				// A value below the stored one is taken as a fresh count. With 5 stored, setting 8
				// reports 3, and setting 2 reports 2. Setting 0 reports nothing, so there is no
				// sound or stats call.
				var delta = value - Recycler.MetalRecycled;
				if (value < Recycler.MetalRecycled)
					delta = value;
				
				if (delta > 0)
				{
					AudioController.Play("metal_convert_powerup");
					Stats.Instance.AddMetal(delta);
				}

				PlayerPrefs.SetInt("MetalRecycled", value);
			}

		}

		public static int GemsRecycled { 
			get
			{
				return PlayerPrefs.GetInt("GemsRecycled", 0); 
			}
			set 
			{
				// Same delta rule as MetalRecycled: a lower value counts as a fresh total, and
				// only a positive delta plays the sound and reaches Stats.
				var delta = value - Recycler.GemsRecycled;
				if (value < Recycler.GemsRecycled)
					delta = value;

				if (delta > 0)
				{
					AudioController.Play("metal_convert_powerup");
					Stats.Instance.AddGems(delta);
				}

				PlayerPrefs.SetInt("GemsRecycled", value);
			}

		}



		private void Awake()
		{
			// Each Awake overwrites the static reference, so the last Recycler to wake is the one
			// Instance returns.
			Recycler.Instance = this;
		}

		private void Start()
		{
			if (this.CurrentReloadLabel != null)
			{
				this._currentReloadTween = this.CurrentReloadLabel.GetComponent<Animator>();
				this.CurrentReloadLabel.enabled = false;
			}

			// Setting the totals to 0 yields a delta of 0, so the persisted counts are cleared
			// without sound or Stats updates.
			MetalRecycled = 0;
			GemsRecycled = 0;
			this._currentMetalRecycled = 0;
			this.SpecialAmmoRoundsLeft = 0;
			this._infiniteAmmo = false;

			Reset();
		}

		public void Reset()
		{
			this.Ammo = Mathf.Min(this.InitialAmmo, this.AmmoCapacity);
			this._currentReload = 0;
			this._currentRecycleBatch = this.RecycleBatchSize;
		}

		public void Reload(int nb)
		{
			AudioController.Play("scraps_vacuumed");

			// Listeners and the tween fire before the ammo changes, so handlers still see the old
			// Ammo value.
			this.OnAmmoReloaded();
			if (this._currentReloadTween != null)
				this._currentReloadTween.SetTrigger("tween");

			ReloadAmmo(nb);

			// The full amount is added even when the clamp discarded part of it: Ammo 95, capacity
			// 100 and nb 10 give Ammo 100 but +10 here.
			this._currentReload += nb;
		}

		private void ReloadAmmo(int nb)
		{
			this.Ammo = Mathf.Min(this.Ammo + nb, this.AmmoCapacity);

			// Stats receives the unclamped amount.
			Stats.Instance.AddAmmoCollected(nb);
		}

		public void Recycle(AmmoGarbage garbage)
		{
			AudioController.Play("reload_ammo_powerup");

			Reload(garbage.NbAmmo);
			CollectMetal(garbage.NbMetalFragment);
		}

		public void Recycle(MetalGarbage garbage)
		{
			// Each metal piece is worth exactly one batch, so it yields one unit before the promo
			// ratio.
			CollectMetal(garbage.NbMetal * this.RecycleBatchSize);
		}

		private void CollectMetal(float fragments)
		{
			this._currentRecycleBatch += fragments;

			// Leftovers are taken before the promo multiplier, so the bonus never carries over.
			var leftOvers = this._currentRecycleBatch % this.RecycleBatchSize;
			float newRecycled = this._currentRecycleBatch / this.RecycleBatchSize;

			float promoRatio = Story.Instance.HasPremiumRecycler ? 1.25f : 1f;	// 25% more in the promo
			newRecycled *= promoRatio;

			// With a batch size of 10 and 18 in the batch under the promo, 1.8 times 1.25 is 2.25,
			// which gives 2 units; the .25 is dropped and 8 fragments carry over.
			int toFullyRecycle = (int)newRecycled;
			if (toFullyRecycle > 0)
			{
				Recycler.MetalRecycled += toFullyRecycle;
				OnMetalRecycled(toFullyRecycle);
				this._currentMetalRecycled += toFullyRecycle;

				this.RecycledMetalNotif.SetTrigger("Popup");
				this.RecycledMetalNotifCount.text = string.Format ("+{0}", (int)this._currentMetalRecycled);
			}

			this._currentRecycleBatch = leftOvers;
		}

		public void Recycle(BigGunGarbage garbage)
		{
			AudioController.Play("bonus_scraps");

			this.RecycledBigGunNotif.GetComponent<Animator>().SetTrigger("Popup");
			this.RecycledBigGunNotifCount.text = string.Format ("+{0}", garbage.NbBigGunAmmo);

			var bigGun = SpaceShip.Instance.CurrentBigGun;
			bigGun.Reload(garbage.NbBigGunAmmo);

			Stats.Instance.AddBigGunCrateCollected();
		}

		public void Recycle(SpecialAbilityGarbage garbage)
		{
			AudioController.Play("bonus_scraps");

			this.RecycledSpecialAmmoNotif.GetComponent<Animator>().SetTrigger("Popup");
			this.RecycledSpecialAmmoNotifCount.text = string.Format ("+{0}", garbage.NbSpecialAbilityAmmo);
			
			var specialAbility = SpaceShip.Instance.CurrentSpecialAbility;
			specialAbility.Reload(garbage.NbSpecialAbilityAmmo);

			Stats.Instance.AddSpecialAbilityCrateCollected();
		}

		public void Recycle(BulletCrate crate)
		{
			AudioController.Play("reload_ammo_powerup");

			// Set special ammo
			SpaceShip.Instance.CurrentBulletType = crate.BulletType;
			// Special rounds from a new crate add to any still left from an earlier crate, even of
			// another type, and all of them fire as the new type.
			this.OnAmmoTypeChanged(crate.BulletType, crate.BulletColor);
			this.Ammo += crate.AmountCarried;
			this.SpecialAmmoRoundsLeft += crate.AmountCarried;
			this.GunFlareSprite.color = crate.BulletColor;

			Stats.Instance.AddTruckCollected(crate.BulletType);
		}

		public void Recycle(GemCrate crate)
		{
			var amount = crate.AmountCarried;
			this.OnGemsRecycled(amount);

			Recycler.GemsRecycled += amount;

			this.RecycledGemsNotif.SetTrigger("Popup");
			this.RecycledGemsNotifCount.text = string.Format ("+{0}", amount);

			AudioController.Play("bonus_scraps");
		}

		public void Recycle(Boss.BossGarbage garbage)
		{
			// Boss garbage only plays a sound; it changes no counts.
			AudioController.Play("get_new_weapons");
		}

		private void ReturnToRegularAmmo()
		{
			SpaceShip.Instance.CurrentBulletType = BulletPool.BulletType.Regular;
			this.GunFlareSprite.color = Color.white;

			if (this.OnAmmoTypeChanged != null)
				this.OnAmmoTypeChanged(BulletPool.BulletType.Regular, Color.white);
		}

		public bool HasAmmo()
		{
			return this.Ammo > 0;
		}

		public void Shoot()
		{
			if (!this._infiniteAmmo)
				this.Ammo -= 1;

			// This countdown runs even with infinite ammo, so special rounds still expire and
			// regular bullets return.
			if (this.SpecialAmmoRoundsLeft > 0)
			{
				--this.SpecialAmmoRoundsLeft;

				if (this.SpecialAmmoRoundsLeft <= 0)
					ReturnToRegularAmmo();
			}

			// The empty event and the zero-ammo stat fire only when this shot leaves Ammo at
			// exactly zero.
			if (this.Ammo != 0)
				return;

			Stats.Instance.AddZeroAmmo();

			this.OnAmmoEmpty();
		}

		public void SetInfiniteAmmo()
		{
			this._infiniteAmmo = true;
		}

		public void Open()
		{
			// Starts a new reload session; the label reads "+0" until something is reloaded.
			this._currentReload = 0;
			this._currentMetalRecycled = 0;

			if (this.CurrentReloadLabel != null)
			{
				this.CurrentReloadLabel.color = this.ColorWhenReloading;
				this.CurrentReloadLabel.enabled = true;
			}
		}

		public void Close()
		{
			// Only plays the disappear animation; the label itself stays enabled.
			if (this._currentReloadTween != null)
				this._currentReloadTween.SetTrigger("bigTweenDisappear");
		}

		void Update()
		{
			if (this.CurrentReloadLabel != null)
			{
				// Shows "FULL" at or above capacity; otherwise, for example, Ammo 40 of 100 with
				// 12 reloaded shows "+12".
				string rld = this.Ammo >= this.AmmoCapacity ? "FULL" : string.Format ("{0}{1}", this._currentReload >= 0 ? "+" : string.Empty, this._currentReload);
				this.CurrentReloadLabel.text = rld;
			}
		}
	}
}

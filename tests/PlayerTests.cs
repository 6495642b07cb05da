/*
 * Checks the player's bullet pool, each bullet type's damage and effects, and the hit and miss
 * statistics, then the recycler's handling of ammo, metal, gems, special rounds, the big gun and
 * an empty magazine. The constructor resets the shared Stats singleton and static fields. Fire
 * takes a bullet from a pool built by GameTest.Pool and Foe builds a target. Hit delivers a
 * bullet's trigger to that target by message. Rec builds a recycler together with a Story and a
 * ship, stores the ship in a field, and later asserts read that field. Event handlers append to
 * the ev list, and tests compare the whole list in order.
 */
using System.Collections.Generic;
using Base;
using Enemies;
using Init.Story;
using Player;
using Player.BigGuns;
using Player.Cannon.Bullets;
using Player.SpecialDrops;
using Scraps;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BT = Player.BulletPool.BulletType;
using Recycler = Player.Recycler.Recycler;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Event handlers append a tag here, and each test compares the whole list in order.
	/// </summary>
	List<string> ev = new List<string>();
	Stats S = Stats.Instance;

	/// <summary>
	/// xUnit creates a new instance for each test, but statics survive between tests, so each
	/// shared value is reset here before the test body runs.
	/// </summary>
	public PlayerTests()
	{
		S.ResetTempStats();
		// The damage theory raises this static multiplier, so it goes back to 1 here.
		Bullet.BonusHitFactor = 1;
		AGarbage.AllGarbages.Clear();
	}

	/// <summary>
	/// The type is set before GetBullet so the pool hands out a bullet of that type. The engine
	/// step runs one frame on the active bullet before the test hits it.
	/// </summary>
	static Bullet Fire(BulletPool p, BT t = BT.Regular)
	{
		p.CurrentType = t;
		var b = p.GetBullet();
		b.gameObject.SetActive(true);
		Engine.Step();
		return b;
	}

	/// <summary>
	/// With a shield, the TakeHits returned is on a child of the enemy at y = -1 that bounces
	/// bullets. The Enemy component stays on the parent, so callers reach the body through
	/// transform.parent. Both objects get hp.
	/// </summary>
	static TakeHits Foe(float hp, bool shield = false)
	{
		var g = new GameObject("foe", typeof(BoxCollider2D)) { tag = "enemy" };
		g.AddComponent<Enemy>().KickbackDistance = 1;
		var t = g.AddComponent<TakeHits>();
		t.HitPoints = hp; if (!shield) return t;
		var s = new GameObject("shield", typeof(BoxCollider2D)) { tag = "enemy" };
		s.transform.parent = g.transform;
		s.transform.position = new Vector3(0, -1, 0);
		t = s.AddComponent<TakeHits>();
		t.BounceBullets = true; t.HitPoints = hp;
		return t;
	}

	// The stand-in has no collisions: deliver the trigger as the engine would.
	static void Hit(Bullet b, Component c) => b.SendMessage("OnTriggerEnter2D", c.GetComponent<Collider2D>());

	[Fact]
	public void PoolHandsOutBulletsAndTakesThemBackWhenSpent()
	{
		var p = Pool(2);
		var a = Fire(p);
		Assert.NotSame(a, Fire(p));
		Hit(a, Foe(10));
		Assert.False(a.gameObject.activeSelf);
		Assert.Same(p.World.transform, a.transform.parent.parent);
		Assert.Same(a, p.GetBullet());
	}

	[Fact]
	public void PoolWithEveryBulletOutReusesTheFirstStraightened()
	{
		var p = Pool(1);
		var a = Fire(p);
		Hit(a, Foe(30, true));
		Assert.NotEqual(Quaternion.identity, a.transform.rotation);
		Assert.Same(a, p.GetBullet());
		Assert.Equal(Quaternion.identity, a.transform.rotation);
	}

	[Fact]
	public void ShotBulletDamagesEnemyRaisesEventAndCountsHit()
	{
		var b = Fire(Pool(1));
		var f = Foe(30);
		b.OnDamageDealt += (t, d) => ev.Add(t.name + d);
		Hit(b, f);
		Assert.Equal(20, f.HitPoints);
		Assert.Equal(new[] { "foe10" }, ev);
		Assert.Equal(1, S.GetBulletHitCount(true));
	}

	[Theory]
	[InlineData(BT.Regular, true, 30, 1, 20, true, "bounce")]
	[InlineData(BT.Acid, false, 30, 1, 14, false, "")]
	[InlineData(BT.Acid, false, 50, 2, 18, false, "")]
	[InlineData(BT.Acid, false, 12, 1, 0, false, "dot:Acid")]
	[InlineData(BT.Acid, true, 30, 1, 20, true, "bounce")]
	[InlineData(BT.Explosive, false, 50, 2, 22, false, "boom1")]
	[InlineData(BT.Explosive, true, 30, 1, 20, true, "bounce")]
	[InlineData(BT.Piercing, false, 30, 1, 20, false, "")]
	[InlineData(BT.Piercing, true, 30, 1, 30, true, "pierced")]
	[InlineData(BT.DumDum, false, 30, 1, 20, false, "kick2")]
	[InlineData(BT.DumDum, true, 30, 1, 20, false, "bounce,kick2")]
	public void EachBulletDoesItsWork(BT type, bool shield, float hp, float factor, float left, bool flying, string events)
	{
		Bullet.BonusHitFactor = factor;
		var p = Pool(1);
		var f = Foe(hp, shield);
		// The kick handler reads the y position of the enemy body, not of the shield, so a DumDum
		// kick of Strength 2 shows up as "kick2".
		var e = f.transform.parent ?? f.transform;
		DOTEffect.OnEnemyKilledByDOT += n => ev.Add("dot:" + n);
		ExplosiveBullet.OnExplosion += n => ev.Add("boom" + n);
		PiercingBullet.OnShieldPierced += () => ev.Add("pierced");
		DumDumBullet.OnEnemyKickedBack += () => ev.Add("kick" + e.position.y);
		var b = Fire(p, type);
		// OnBounce belongs to one bullet, so it can only be hooked after Fire returns that bullet.
		b.OnBounce += () => ev.Add("bounce");
		Hit(b, f);
		// 240 frames give the timed acid and explosion effects time to finish before HitPoints are
		// read.
		Engine.Run(240);
		Assert.Equal(left, f.HitPoints);
		Assert.Equal(flying, b.gameObject.activeSelf);
		Assert.Equal(events, string.Join(",", ev));
	}

	[Theory]
	[InlineData(true, 1, 0)]
	[InlineData(false, 0, 1)]
	public void OnlyShotBulletsCountAHitOrAMiss(bool hit, int hits, int misses)
	{
		var b = Fire(Pool(1));
		// Firing alone records no miss; only deactivating the bullet does.
		Assert.Equal(0, S.GetBulletMissCount(true));
		if (hit) Hit(b, Foe(30));
		b.gameObject.SetActive(false);
		Assert.Equal(hits, S.GetBulletHitCount(true));
		Assert.Equal(misses, S.GetBulletMissCount(true));
	}

	SpaceShip ship;

	/// <summary>
	/// Capacity is 20 and the batch size 10. All notification slots share components on the
	/// recycler object. The story file is read before HasPremiumRecycler is set so the read can't
	/// overwrite it. The final step starts the new components.
	/// </summary>
	Recycler Rec(int ammo = 5, bool premium = false)
	{
		var r = new GameObject("rec").AddComponent<Recycler>();
		r.CurrentReloadLabel = new GameObject("label", typeof(Animator)).AddComponent<Text>();
		r.ColorWhenReloading = Color.red;
		r.AmmoCapacity = 20; r.InitialAmmo = ammo; r.RecycleBatchSize = 10;
		r.RecycledMetalNotif = r.RecycledGemsNotif = r.gameObject.AddComponent<Animator>();
		r.RecycledMetalNotifCount = r.RecycledGemsNotifCount = r.gameObject.AddComponent<TextMesh>();
		r.GunFlareSprite = r.gameObject.AddComponent<SpriteRenderer>();
		var st = new GameObject("story").AddComponent<Story>();
		st.ReadStoryFile(); st.HasPremiumRecycler = premium;
		ship = new GameObject("ship").AddComponent<SpaceShip>();
		ship.ReloadZone = new GameObject("zone", typeof(BoxCollider2D));
		Engine.Step();
		return r;
	}

	[Fact]
	public void ShipInReloadZoneVacuumsScrapsIntoAmmoAndMetal()
	{
		var r = Rec();
		var v = new GameObject("vac").AddComponent<RotatingGravity>();
		v.Range = 5; v.PullSpeed = 100; v.CatchRadius = 1;
		var g = new GameObject("scrap").AddComponent<AmmoGarbage>();
		g.NbAmmo = 3; g.NbMetalFragment = 10; g.transform.position = Vector3.right;
		var z = ship.ReloadZone.GetComponent<Collider2D>();
		ship.SendMessage("OnTriggerEnter2D", z);
		Engine.Run(2);
		Assert.Equal(8, r.Ammo);
		Assert.Equal(2, Recycler.MetalRecycled);
		Assert.True(r.CurrentReloadLabel.enabled);
		Assert.Equal(Color.red, r.CurrentReloadLabel.color);
		Assert.Equal("+3", r.CurrentReloadLabel.text);
		// Leaving the zone fires the label's disappear tween.
		ship.SendMessage("OnTriggerExit2D", z);
		Assert.True(r.CurrentReloadLabel.GetComponent<Animator>().GetBool("bigTweenDisappear"));
	}

	[Theory]
	[InlineData(false, 5, 0, 1)]
	[InlineData(false, 5, 1, 2)]
	[InlineData(false, 0, 4, 5)]
	[InlineData(true, 0, 4, 6)]
	public void MetalComesInBatchesWithPremiumBonus(bool premium, int fragments, int metal, int units)
	{
		var r = Rec(premium: premium);
		var got = 0;
		r.OnMetalRecycled += n => got += n;
		var a = new GameObject("a").AddComponent<AmmoGarbage>();
		a.NbMetalFragment = fragments; a.Recycle();
		var m = new GameObject("m").AddComponent<MetalGarbage>();
		m.NbMetal = metal; m.Recycle();
		Assert.Equal(units, got);
		Assert.Equal(units, Recycler.MetalRecycled);
		Assert.Equal(units, S.GetMetalCount(true));
	}

	[Fact]
	public void ReloadIsCappedAndLabelShowsFull()
	{
		var r = Rec(18);
		r.Reload(5);
		Engine.Step();
		Assert.Equal(20, r.Ammo);
		Assert.Equal("FULL", r.CurrentReloadLabel.text);
		Assert.Equal(5, S.GetAmmoCollected(true));
		var bare = new GameObject("bare").AddComponent<Recycler>();
		bare.AmmoCapacity = 20;
		Engine.Step();
		bare.Reload(2);
		Assert.Equal(2, bare.Ammo);
	}

	[Fact]
	public void CratesGiveSpecialRoundsThenRegularAndGems()
	{
		var r = Rec();
		ship.BulletPool = Pool(1);
		r.OnAmmoTypeChanged += (t, c) => ev.Add(t + "" + c.r);
		var c = new GameObject("c").AddComponent<BulletCrate>();
		c.BulletType = BT.Acid; c.BulletColor = Color.red; c.AmountCarried = 2;
		r.Recycle(c);
		Assert.Equal(BT.Acid, ship.BulletPool.CurrentType);
		r.Shoot(); r.Shoot();
		Assert.Equal(5, r.Ammo);
		Assert.Equal(BT.Regular, ship.BulletPool.CurrentType);
		Assert.Equal(new[] { "Acid1", "Regular1" }, ev);
		Assert.Equal(1, S.GetTrucksCollectedCount(BT.Acid));
		var gc = new GameObject("g").AddComponent<GemCrate>();
		// Gem crates add straight to the static GemsRecycled total.
		gc.AmountCarried = 3; r.Recycle(gc);
		Assert.Equal(3, Recycler.GemsRecycled);
	}

	[Fact]
	public void VulcainGunShootsAPoolBulletAndACrateRefillsIt()
	{
		var r = Rec(); var p = ship.BulletPool = Pool(1);
		r.RecycledBigGunNotif = r.gameObject; r.RecycledBigGunNotifCount = r.GetComponent<TextMesh>();
		var gun = Make<VulcainGun>(); gun.transform.parent = ship.transform; gun.transform.position = Vector3.up;
		gun.MaxRounds = 2; gun.Reload(2);
		ship.EquipWeapons(ABigGun.BigGunType.VULCAIN_GUN, 0);
		Assert.True(gun.Fire());
		var b = p.GetVulcainBullet();
		Assert.True(b.gameObject.activeSelf); Assert.Equal(Vector3.up, b.transform.position);
		var c = new GameObject("c").AddComponent<BigGunGarbage>(); c.NbBigGunAmmo = 5; c.Recycle();
		Assert.Equal(2, gun.Rounds);
		Assert.Equal(1, S.GetBigGunCratesCollected());
	}

	[Theory]
	[InlineData(false, 0, 1)]
	[InlineData(true, 2, 0)]
	public void ZeroAmmoRefusesShotsUnlessInfinite(bool infinite, int ammo, int empties)
	{
		var r = Rec(2);
		r.OnAmmoEmpty += () => ev.Add("empty");
		if (infinite) r.SetInfiniteAmmo();
		r.Shoot(); r.Shoot();
		Assert.Equal(ammo, r.Ammo);
		Assert.Equal(infinite, r.HasAmmo());
		Assert.Equal(empties, ev.Count);
		Assert.Equal(empties, S.GetZeroAmmo(true));
	}
}

using System;
using System.IO;
using System.Runtime.CompilerServices;
using Enemies;
using Player;
using Player.Cannon.Bullets;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (singletons, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
    // Saves go to a fresh folder, never to the user's own game data.
    [ModuleInitializer]
    public static void UseTemporaryDataPath()
    {
        var path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
    }
}

/// <summary>
/// Each test starts on an empty stand-in engine with no saves.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
    }

    protected static T Make<T>(string name = "o") where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Prefab<T>(GameObject shelf) where T : Bullet
    {
        var g = new GameObject(typeof(T).Name, typeof(Rigidbody2D));
        g.transform.parent = shelf.transform;
        var b = g.AddComponent<T>();
        b.HitPoints = 10; b.ScreenTravelTime = new Vector2(2, 0); b.ExplosionAnimation = new GameObject("boom");
        return g;
    }

    // A pool of n bullets per type under a camera. Prefabs sit under an inactive object, as assets that never wake.
    protected static BulletPool Pool(int n)
    {
        new GameObject("cam").AddComponent<Camera>();
        var s = new GameObject("shelf"); s.SetActive(false);
        var p = new GameObject("pool").AddComponent<BulletPool>();
        p.World = new GameObject("world"); p.NbInEachPool = n;
        p.RegularBulletPrefab = p.VulcainBulletPrefab = p.IceBulletPrefab = Prefab<RegularBullet>(s);
        var a = (p.AcidBulletPrefab = Prefab<AcidBullet>(s)).GetComponent<AcidBullet>();
        a.Duration = 3; a.Damage = 2; a.Interval = 1;
        var x = (p.ExplosiveBulletPrefab = Prefab<ExplosiveBullet>(s)).AddComponent<TriggerExplosion>();
        x.Radius = 5; x.Damage = 4;
        p.PiercingBulletPrefab = Prefab<PiercingBullet>(s);
        (p.DumDumBulletPrefab = Prefab<DumDumBullet>(s)).GetComponent<DumDumBullet>().Strength = 2;
        Engine.Step();
        return p;
    }
}

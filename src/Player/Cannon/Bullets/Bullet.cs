/*
 * Base projectile that moves at a speed set so it crosses the camera view in ScreenTravelTime
 * seconds along each axis, turned by its own rotation. On each enable, its hit points reset from
 * the inspector value scaled by the static BonusHitFactor. On contact with an "enemy" collider, it
 * asks the subclass's HitSomething how much damage was dealt and loses that much of its own hit
 * points. At zero or below it calls BulletDestroyed, spawns ExplosionAnimation, and is destroyed
 * or deactivated. Disabling a bullet that was shot records one hit or one miss in the stats.
 */
using UnityEngine;
using Enemies;
using Math = System.Math;

namespace Player.Cannon.Bullets
{
	public abstract class Bullet : MonoBehaviour
	{
		public delegate void DamageDealtEvent(TakeHits thing, float dmg);
		public delegate void BounceEvent ();

		public event DamageDealtEvent OnDamageDealt;
		public event BounceEvent OnBounce;

		public GameObject ExplosionAnimation;

		/// <summary>
		/// With orthographicSize 5 and aspect 16/9, the view is 17.78 by 10 units, so
		/// ScreenTravelTime (2, 0) gives (8.89, 0) before rotation; an axis near zero yields 0
		/// speed instead of dividing.
		/// </summary>
		private Vector3 BulletForce
		{
			get
			{
				var screenWidth = _camera.orthographicSize * _camera.aspect * 2;
				var screenHeight = _camera.orthographicSize * 2;
				
				return this.transform.rotation * new Vector2(
					Math.Abs(ScreenTravelTime.x) < 0.0001? 0: screenWidth / ScreenTravelTime.x,
					Math.Abs(ScreenTravelTime.y) < 0.0001? 0: screenHeight / ScreenTravelTime.y);
			}
		}
		public Vector2 ScreenTravelTime;

		public float HitPoints;
		protected abstract float HitSomething(TakeHits something);
		/// <summary>
		/// Captured in Awake from the inspector value so each enable restarts from it, not from
		/// what a previous flight left.
		/// </summary>
		private float _initialHitPoints;
		
		/// <summary>
		/// False until the first OnEnable, which happens at instantiation; every later enable
		/// counts as a shot and plays the firing sound.
		/// </summary>
		private bool _ready;
		private bool _hasBeenShot;

		public static int Idc = 0;
		public int Id;

		[Tooltip("If true, the gameobject will be destroyed when out of hitpoints. Otherwise, it will only be disabled. Set this to false if the projectile is used in a pool")]
		public bool DestroyWhenExplode;

		private int _nbHits;

		private Camera _camera;
		private Rigidbody2D _rigidbody;


		/// <summary>
		/// Static and shared by every bullet; it is read when a bullet is enabled, so a change
		/// reaches pooled bullets on their next enable.
		/// </summary>
		public static float BonusHitFactor = 1;

		protected void Awake()
		{
			this._camera = Camera.main;
			this._rigidbody = GetComponent<Rigidbody2D>();
			this._initialHitPoints = this.HitPoints;

			this._ready = false;
		}

		protected void OnEnable()
		{
			this.HitPoints = this._initialHitPoints * Bullet.BonusHitFactor;
			this._nbHits = 0;
			this.RecomputeVelocity();

			this._hasBeenShot = false;
			if (this._ready == false)
				this._ready = true;
			else
			{
				this._hasBeenShot = true;
				AudioController.Play("tir_main_cannon");
			}
		}

		protected void RecomputeVelocity()
		{
			this._rigidbody.velocity = BulletForce;
		}

		private void OnTriggerEnter2D (Collider2D coll)
		{
			// These tags are passed through entirely: no damage, no hit count, no loss of hit
			// points.
			if (coll.tag == "Player" || coll.tag == "laser" || coll.tag == "bound" || coll.tag == "ammunition" || coll.tag == "handle")
				return;

			// Any other non-enemy collider leaves damage at 0, so it only ends the bullet if its
			// hit points are already zero or less.
			float damage = 0;

			if (coll.tag == "enemy")
			{
				++this._nbHits;

				var takeHits = coll.GetComponent<TakeHits> ();
				damage = HitSomething (takeHits);

				if (this.OnDamageDealt != null)
					this.OnDamageDealt (takeHits, damage);
			}

			// The bullet spends what it dealt: with 10 hit points and 4 damage returned, 6 remain
			// and it keeps flying; shield hits returning 0 cost nothing.
			this.HitPoints -= damage;

			if (this.HitPoints > 0)
				return;
			
			// Subclass hook runs before the explosion animation spawns and before the object is
			// removed.
			BulletDestroyed();

			var explosion = Instantiate(this.ExplosionAnimation);
			explosion.transform.position = this.transform.position;

			if (this.DestroyWhenExplode)
				Destroy(this.gameObject);
			else
				this.gameObject.SetActive(false);
		}

		protected virtual void BulletDestroyed()
		{
			
		}

		protected void BounceIfNecessary(TakeHits something)
		{
			if (!something.BounceBullets)
				return;

			// Velocity is recomputed below after the rotation changes, because BulletForce reads
			// transform.rotation.
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;

			// Vector2.Angle is unsigned (0 to 180), so the side of the shield centre gives the
			// sign. The bullet is turned to this angle, whatever its heading was.
			var dir = transform.position - something.transform.position;
			float angle = Vector2.Angle(Vector2.right, dir);

			if (dir.y < 0)
				angle *= -1;

			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			GetComponent<Rigidbody2D>().velocity = BulletForce;

			if (this.OnBounce != null)
				this.OnBounce();
		}

		/// <summary>
		/// Only bullets flagged as shot are counted, and a bullet that hit several enemies still
		/// adds a single hit.
		/// </summary>
		public void OnDisable()
		{
			if (!this._hasBeenShot)
				return;

			if (this._nbHits > 0)
				Init.Story.Stats.Instance.AddHit();
			else
				Init.Story.Stats.Instance.AddMiss();
		}
	}
}

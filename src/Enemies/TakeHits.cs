/*
 * The hit points of something the bullets can hit: an enemy, or a shield (BounceBullets) that
 * bullets bounce off. When they run out, it dies: an enemy on the same object through Die, anything
 * else is destroyed. The kill is counted in the stats with the full hit points as damage done; a
 * shield has no Enemy of its own, so it counts as NULL (damage only).
 */
using Init.Story;
using UnityEngine;

namespace Enemies
{
	public class TakeHits : MonoBehaviour
	{
		public bool BounceBullets;
		public float HitPoints;

		private float _maxHitPoints;

		private void Awake()
		{
			this._maxHitPoints = this.HitPoints;
		}

		/// <summary>
		/// Takes up to hitPoints of damage and returns what was dealt: with 3 left, a hit of 10
		/// deals 3. Nothing is dealt once dead.
		/// </summary>
		public float Touched(float hitPoints)
		{
			if (this.HitPoints <= 0 || hitPoints <= 0)
				return 0;

			var damage = Mathf.Min(hitPoints, this.HitPoints);
			this.HitPoints -= damage;

			if (this.HitPoints <= 0)
				Die();

			return damage;
		}

		/// <summary>
		/// A shield has no Enemy on its own object; DumDumBullet pushes its parent enemy instead.
		/// </summary>
		public void Kickback(int strength)
		{
			var enemy = GetComponent<Enemy>();
			if (enemy != null)
				enemy.Kickback(strength);
		}

		private void Die()
		{
			var enemy = GetComponent<Enemy>();
			if (enemy != null)
			{
				Stats.Instance.AddKill(enemy.Type, enemy.Level, this._maxHitPoints);
				enemy.Die();
			}
			else
			{
				Stats.Instance.AddKill(Enemy.EnemiesTypes.NULL, 0, this._maxHitPoints);
				Destroy(this.gameObject);
			}
		}
	}
}

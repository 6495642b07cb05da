/*
 * A blast on the object's position: Explode deals Damage times DamageInBoomFactor to every living
 * TakeHits within Radius and reports how many it touched. The factor goes back to its inspector
 * value after each blast, so a caller that scales it before exploding (ExplosiveBullet, from a pool)
 * does not compound the scaling.
 */
using System;
using UnityEngine;

namespace Enemies
{
	public class TriggerExplosion : MonoBehaviour
	{
		public float Radius;
		public float Damage;
		public float DamageInBoomFactor = 1f;

		private float _initialBoomFactor;

		private void Awake()
		{
			this._initialBoomFactor = this.DamageInBoomFactor;
		}

		public void Explode(Action<int> onDone)
		{
			var damage = this.Damage * this.DamageInBoomFactor;
			var nbTouched = 0;

			foreach (var target in FindObjectsOfType<TakeHits>())
			{
				if (target.HitPoints <= 0 || Vector3.Distance(target.transform.position, this.transform.position) > this.Radius)
					continue;

				target.Touched(damage);
				++nbTouched;
			}

			this.DamageInBoomFactor = this._initialBoomFactor;

			if (onDone != null)
				onDone(nbTouched);
		}
	}
}

/*
 * Burning cloud left by a napalm shot. Every enemy entering it catches fire (damage over time,
 * once per enemy) and is counted by type; after Duration seconds the cloud raises
 * OnNapalmCloudEnded with those counts and is destroyed.
 */
using System.Collections.Generic;
using Enemies;
using UnityEngine;

namespace Player.SpecialAbilities.NapalmShot
{
	public class NapalmCloud : MonoBehaviour
	{
		public const string EffectName = "Napalm";

		public delegate void NapalmCloudEndedEvent(Dictionary<Enemy.EnemiesTypes, int> affectedCount);

		/// <summary>
		/// A plain field, not an event, so listeners outside can check it against null.
		/// </summary>
		public static NapalmCloudEndedEvent OnNapalmCloudEnded;

		public float Duration;
		public float BurnDuration;
		public float BurnDamage;
		public float BurnInterval;
		public GameObject BurnEffectPrefab;

		private readonly HashSet<Enemy> _affected = new HashSet<Enemy>();
		private readonly Dictionary<Enemy.EnemiesTypes, int> _affectedCount = new Dictionary<Enemy.EnemiesTypes, int>();

		private void Start()
		{
			Invoke("End", this.Duration);
		}

		private void OnTriggerEnter2D(Collider2D coll)
		{
			var enemy = coll.GetComponent<Enemy>();
			if (enemy == null || !this._affected.Add(enemy))
				return;

			int count;
			this._affectedCount.TryGetValue(enemy.Type, out count);
			this._affectedCount[enemy.Type] = count + 1;

			var takeHits = coll.GetComponent<TakeHits>();
			if (takeHits != null && takeHits.HitPoints > 0)
				DOTEffect.ApplyDOT(EffectName, takeHits, this.BurnDuration, this.BurnDamage, this.BurnInterval, 0.2f, this.BurnEffectPrefab);
		}

		private void End()
		{
			if (OnNapalmCloudEnded != null)
				OnNapalmCloudEnded(this._affectedCount);

			Destroy(this.gameObject);
		}
	}
}

/*
 * The level's enemy spawner. Its Enemies are spawned in order, one every Interval seconds at a
 * random point of SpawnWidth around the spawner, while spawning is on (RequestSpawnStop and
 * RequestSpawnResume; SpawnOnStart sets the first state). NbEnemiesWaitingToSpawn counts what is
 * still to come: the level cannot be won while it is above 0. Each enemy of the list counts from
 * the start, and others may hold the level too (EnemyWaitingToSpawn, released by EnemySpawned).
 */
using UnityEngine;

namespace Enemies
{
	public class YAMGEnemiesSpawn : MonoBehaviour
	{
		public static YAMGEnemiesSpawn Instance { get; private set; }

		public Enemy[] Enemies = new Enemy[0];
		public float Interval;
		public float SpawnWidth;
		public bool SpawnOnStart = true;

		public int NbEnemiesWaitingToSpawn { get; private set; }
		public bool IsSpawning { get; private set; }

		private int _nextEnemy;
		private float _untilNextSpawn;

		private void Awake()
		{
			Instance = this;

			this.NbEnemiesWaitingToSpawn = 0;
			this._nextEnemy = 0;
			this._untilNextSpawn = this.Interval;
			this.IsSpawning = this.SpawnOnStart;

			foreach (var enemy in this.Enemies)
				EnemyWaitingToSpawn();
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		public void EnemyWaitingToSpawn()
		{
			++this.NbEnemiesWaitingToSpawn;
		}

		public void EnemySpawned()
		{
			this.NbEnemiesWaitingToSpawn = Mathf.Max(0, this.NbEnemiesWaitingToSpawn - 1);
		}

		public void RequestSpawnStop()
		{
			this.IsSpawning = false;
		}

		public void RequestSpawnResume()
		{
			this.IsSpawning = true;
		}

		private void Update()
		{
			if (!this.IsSpawning || this._nextEnemy >= this.Enemies.Length)
				return;

			this._untilNextSpawn -= Time.deltaTime;
			if (this._untilNextSpawn > 0)
				return;

			this._untilNextSpawn += this.Interval;

			var position = this.transform.position + Vector3.right * Random.Range(-this.SpawnWidth / 2, this.SpawnWidth / 2);
			Instantiate(this.Enemies[this._nextEnemy++], position, Quaternion.identity);
			EnemySpawned();
		}
	}
}

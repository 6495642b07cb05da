/*
 * Time freeze ability: each use stops every enemy in play (their behaviour disabled) for Duration
 * seconds and raises OnFreeze with the enemies it froze.
 */
using System.Linq;
using Enemies;
using UnityEngine;

namespace Player.SpecialAbilities.SuperFreeze
{
	public class SuperFreeze : ASpecialAbility
	{
		public delegate void FreezeEvent(Enemy[] frozenEnemies);
		public static event FreezeEvent OnFreeze;

		public float Duration;

		private Enemy[] _frozenEnemies = new Enemy[0];

		protected override void Shoot()
		{
			// A new freeze takes over the running one.
			CancelInvoke("Unfreeze");
			Unfreeze();

			this._frozenEnemies = FindObjectsOfType<Enemy>().Where(enemy => enemy.enabled).ToArray();
			foreach (var enemy in this._frozenEnemies)
				enemy.enabled = false;

			Invoke("Unfreeze", this.Duration);

			if (OnFreeze != null)
				OnFreeze(this._frozenEnemies);
		}

		private void Unfreeze()
		{
			foreach (var enemy in this._frozenEnemies.Where(enemy => enemy != null))
				enemy.enabled = true;

			this._frozenEnemies = new Enemy[0];
		}
	}
}

/*
 * Damage over time on a TakeHits, such as acid or napalm burns. ApplyDOT adds the effect to the
 * target's object (or restarts the one of that name already there): after a first delay it deals
 * its damage every interval until duration is used up, with the effect prefab shown on the target
 * meanwhile. A tick that kills the target raises OnEnemyKilledByDOT with the effect's name.
 */
using System.Linq;
using UnityEngine;

namespace Enemies
{
	public class DOTEffect : MonoBehaviour
	{
		public delegate void EnemyKilledByDOTEvent(string effectName);
		public static event EnemyKilledByDOTEvent OnEnemyKilledByDOT;

		public string EffectName;

		private TakeHits _target;
		private float _damage;
		private int _ticksLeft;
		private GameObject _effect;

		/// <summary>
		/// For example, duration 3, interval 1 and delay 0.2 give ticks at 0.2, 1.2 and 2.2 seconds;
		/// there is always at least one tick.
		/// </summary>
		public static void ApplyDOT(string effectName, TakeHits target, float duration, float damage, float interval, float delay, GameObject effectPrefab)
		{
			if (target == null || target.HitPoints <= 0)
				return;

			var dot = target.GetComponents<DOTEffect>().FirstOrDefault(effect => effect.EffectName == effectName);
			if (dot == null)
			{
				dot = target.gameObject.AddComponent<DOTEffect>();
				dot.EffectName = effectName;
				dot._target = target;
				if (effectPrefab != null)
					dot._effect = Instantiate(effectPrefab, target.transform);
			}

			dot._damage = damage;
			dot._ticksLeft = interval > 0 ? Mathf.Max(1, Mathf.RoundToInt(duration / interval)) : 1;
			dot.CancelInvoke("Tick");
			dot.InvokeRepeating("Tick", delay, interval > 0 ? interval : 1f);
		}

		private void Tick()
		{
			if (this._target == null || this._target.HitPoints <= 0)
			{
				End();
				return;
			}

			this._target.Touched(this._damage);

			if (this._target.HitPoints <= 0)
			{
				if (OnEnemyKilledByDOT != null)
					OnEnemyKilledByDOT(this.EffectName);
				End();
				return;
			}

			if (--this._ticksLeft <= 0)
				End();
		}

		private void End()
		{
			CancelInvoke("Tick");
			if (this._effect != null)
				Destroy(this._effect);
			Destroy(this);
		}
	}
}

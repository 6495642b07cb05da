/*
 * The base the enemies attack. Health starts at MaxHealth, is taken by wall damage (counted in the
 * stats) and regained at RegenOverTime per second while the base stands. FinalBaseHealth keeps the
 * health left at the end of the game, out of 100, for the medal and the marks.
 */
using Init.Story;
using UnityEngine;

namespace Base
{
	public class MainBase : MonoBehaviour
	{
		public static MainBase Instance { get; private set; }

		/// <summary>
		/// Set by WinOrLossController when the game ends: 100 for an untouched base, 0 when it fell.
		/// </summary>
		public static float FinalBaseHealth;

		public float MaxHealth = 100f;
		public float RegenOverTime;

		public float Health { get; private set; }

		public bool IsDestroyed
		{
			get { return this.Health <= 0; }
		}

		/// <summary>
		/// Health left out of 100.
		/// </summary>
		public float HealthPercent
		{
			get { return this.MaxHealth > 0 ? Mathf.Max(0f, this.Health) * 100f / this.MaxHealth : 0f; }
		}

		private void Awake()
		{
			Instance = this;
			this.Health = this.MaxHealth;
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		public void TakeWallDamage(int damage)
		{
			if (this.IsDestroyed || damage <= 0)
				return;

			this.Health = Mathf.Max(0f, this.Health - damage);
			Stats.Instance.AddWallDamage(damage);
		}

		private void Update()
		{
			if (this.IsDestroyed)
				return;

			this.Health = Mathf.Min(this.MaxHealth, this.Health + this.RegenOverTime * Time.deltaTime);
		}
	}
}

/*
 * The Moskitor boss: it flies to the base, attacks the wall for AttackDuration seconds, then
 * retreats RetreatDistance away from the base before coming back.
 */
using Base;
using UnityEngine;

namespace Boss.Moskitor
{
	public class Moskitor : ABoss
	{
		public float AttackDuration;
		public float RetreatDistance;

		private float _attackTimeLeft;
		private Vector3 _retreatPoint;

		private void Awake()
		{
			this.Type = EnemiesTypes.Moskitor;
			this.CurrentBehaviour = State.Approaching;
		}

		/// <summary>
		/// Overrides Enemy's attack-or-move loop with a cycle: approach until AtWall, attack for
		/// AttackDuration seconds, retreat, then approach again.
		/// </summary>
		protected override void Update()
		{
			if (MainBase.Instance == null)
				return;

			switch (this.CurrentBehaviour)
			{
				case State.Approaching:
					if (this.AtWall)
					{
						this.CurrentBehaviour = State.AttackingWall;
						// The timer restarts on each arrival, so every visit to the wall lasts
						// AttackDuration; AttackWall still paces the hits by AttackInterval.
						this._attackTimeLeft = this.AttackDuration;
					}
					else
						MoveTowards(MainBase.Instance.transform.position);
					break;

				case State.AttackingWall:
					AttackWall();
					this._attackTimeLeft -= Time.deltaTime;
					if (this._attackTimeLeft <= 0)
					{
						var away = (this.transform.position - MainBase.Instance.transform.position).normalized;
						// Sitting on the base's exact position gives no direction away, so it
						// retreats upwards.
						if (away == Vector3.zero)
							away = Vector3.up;
						this._retreatPoint = this.transform.position + away * this.RetreatDistance;
						this.CurrentBehaviour = State.Retreating;
					}
					break;

				case State.Retreating:
					MoveTowards(this._retreatPoint);
					// MoveTowards lands exactly on the point once it is within one step, so this
					// equality ends the retreat.
					if (this.transform.position == this._retreatPoint)
						this.CurrentBehaviour = State.Approaching;
					break;
			}
		}
	}
}

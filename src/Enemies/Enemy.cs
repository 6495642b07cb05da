/*
 * An enemy in play: it flies towards the base and, once within AttackRange, hits the wall for
 * WallDamage every AttackInterval seconds. Disabling it (a freeze) stops it where it is. Its
 * TakeHits on the same object kills it through Die, and kills are counted under Type and Level.
 */
using Base;
using UnityEngine;

namespace Enemies
{
	public class Enemy : MonoBehaviour
	{
		public enum EnemiesTypes
		{
			NULL,
			SpiderMama,
			SpiderBaby,
			Moskito,
			Moskitor,
			GreenCell,
			Jellyfish
		}

		public EnemiesTypes Type;
		public int Level;

		public float Speed;
		public float AttackRange;
		public int WallDamage;
		public float AttackInterval;

		[Tooltip("Distance pushed back from the base per point of kickback strength")]
		public float KickbackDistance;

		private float _untilNextAttack;

		protected bool AtWall
		{
			get
			{
				return MainBase.Instance != null &&
					Vector3.Distance(this.transform.position, MainBase.Instance.transform.position) <= this.AttackRange;
			}
		}

		protected virtual void Update()
		{
			if (MainBase.Instance == null)
				return;

			if (AtWall)
				AttackWall();
			else
				MoveTowards(MainBase.Instance.transform.position);
		}

		protected void MoveTowards(Vector3 target)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position, target, this.Speed * Time.deltaTime);
		}

		protected void AttackWall()
		{
			this._untilNextAttack -= Time.deltaTime;
			if (this._untilNextAttack > 0)
				return;

			this._untilNextAttack += this.AttackInterval;
			MainBase.Instance.TakeWallDamage(this.WallDamage);
		}

		/// <summary>
		/// Pushes the enemy straight away from the base (upwards when there is none).
		/// </summary>
		public void Kickback(int strength)
		{
			var away = Vector3.up;
			if (MainBase.Instance != null && this.transform.position != MainBase.Instance.transform.position)
				away = (this.transform.position - MainBase.Instance.transform.position).normalized;

			this.transform.position += away * (strength * this.KickbackDistance);
		}

		public virtual void Die()
		{
			Destroy(this.gameObject);
		}
	}
}

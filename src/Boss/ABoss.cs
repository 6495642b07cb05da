/*
 * Base of the bosses: an enemy whose behaviour is told by CurrentBehaviour, and which leaves its
 * Garbage (the weapon it carried, a BossGarbage) where it dies.
 */
using Enemies;
using UnityEngine;

namespace Boss
{
	public abstract class ABoss : Enemy
	{
		public enum State
		{
			Approaching,
			AttackingWall,
			Retreating
		}

		public BossGarbage Garbage;

		public State CurrentBehaviour { get; protected set; }

		public override void Die()
		{
			if (this.Garbage != null)
				Instantiate(this.Garbage, this.transform.position, Quaternion.identity);

			base.Die();
		}
	}
}

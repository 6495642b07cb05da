/*
 * Base of the scraps floating in play. AllGarbages lists those enabled in play. Recycle hands the
 * scrap to the recycler (each kind to its own Recycler.Recycle) and removes it from play.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scraps
{
	public abstract class AGarbage : MonoBehaviour
	{
		public static readonly List<AGarbage> AllGarbages = new List<AGarbage>();

		private bool _recycled;

		protected virtual void OnEnable()
		{
			this._recycled = false;
			if (!AllGarbages.Contains(this))
				AllGarbages.Add(this);
		}

		protected virtual void OnDisable()
		{
			AllGarbages.Remove(this);
		}

		/// <summary>
		/// A scrap is recycled once, even if caught again before it is gone.
		/// </summary>
		public void Recycle()
		{
			if (this._recycled)
				return;

			this._recycled = true;
			HandToRecycler();
			AllGarbages.Remove(this);
			Destroy(this.gameObject);
		}

		protected abstract void HandToRecycler();
	}
}

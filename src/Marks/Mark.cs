/*
 * Base of the marks earned at the end of a game. Each mark tells from the stats of the game whether
 * it was obtained; Data describes it and its reward (Data.Id keys it in the stats and the
 * progression).
 */
using UnityEngine;

namespace Marks
{
	public abstract class Mark : MonoBehaviour
	{
		public MarkData Data;

		public abstract bool Obtained();
	}
}

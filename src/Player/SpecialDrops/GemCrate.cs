/*
 * Crate of AmountCarried gems, added by the recycler to the gems recycled this game.
 */
using UnityEngine;

namespace Player.SpecialDrops
{
	public class GemCrate : MonoBehaviour
	{
		public int AmountCarried;
	}
}

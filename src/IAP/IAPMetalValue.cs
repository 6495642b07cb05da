/*
 * Shows the NbMetal amount in TextAmount once, when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IAP
{
	public class IAPMetalValue : MonoBehaviour
	{
		public string IapName;
		public int NbMetal;
		public Text TextAmount;

		private void Start()
		{
			TextAmount.text = string.Format("{0}", NbMetal);
		}
	}
}

/*
 * Shows the NbGems amount in TextAmount once, when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IAP
{
	public class IAPGemValue : MonoBehaviour
	{
		public string IapName;
		public int NbGems;
		public Text TextAmount;

		private void Start()
		{
			TextAmount.text = string.Format("{0}", NbGems);
		}
	}
}

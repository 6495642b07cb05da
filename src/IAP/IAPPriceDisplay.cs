/*
 * Keeps an in-app price label in sync with a cached copy in PlayerPrefs under "<IapName>.price".
 * When no price is cached yet, the label's own current text is used instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IAP
{
	public class IAPPriceDisplay : MonoBehaviour
	{
		public string IapName;
		public Text PriceDisplay;

		private bool _canEditText = true;

		public string TextPrice
		{
			get { return PlayerPrefs.GetString(IapName + ".price", PriceDisplay.text);}
			set
			{
				if (!_canEditText)
				{
					return;
				}
				PlayerPrefs.SetString(IapName + ".price", value);
				PriceDisplay.text = value;
			}
		}

		private void Start()
		{
			if (Init.GameMode.IsUnderground)
			{
				PriceDisplay.text = "FREE";
			}
			
			PriceDisplay.text = TextPrice;
		}

		/// <summary>
		/// The text is written first and the lock is set afterwards; in the reverse order, the
		/// setter would return early and "Installed" would never be shown.
		/// </summary>
		public void PurchasedForever()
		{
			TextPrice = "Installed";
			_canEditText = false;
		}
	}
}

/*
 * Locks the premium recycler's purchase button and shows its price label as installed once
 * Story.Instance.HasPremiumRecycler is set. It checks this at start and whenever
 * IAPCallbackHandler reports a restore or purchase.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IAP
{
	[RequireComponent(typeof(Button))]
	[RequireComponent(typeof(IAPPriceDisplay))]
	public class IAPPremiumRecycler : MonoBehaviour
	{
		public string IapName;
		
		private Button _purchaseButton;
		private IAPPriceDisplay _priceDisplay;
        
		public void Start()
		{
			_purchaseButton = GetComponent<Button>();
			_priceDisplay = GetComponent<IAPPriceDisplay>();
			DisableIfPurchased();
		}

		/// <summary>
		/// Relies on the components that Start caches, so it must not run before Start has run.
		/// </summary>
		public void DisableIfPurchased()
		{
			if (Init.Story.Story.Instance.HasPremiumRecycler)
			{
				_purchaseButton.enabled = false;
				_priceDisplay.PurchasedForever();
			}
		}
	}
}

/*
 * Starts a store purchase for IapName. In underground builds it skips the store and hands
 * IAPCallbackHandler a product that carries only the name.
 */
using UnityEngine;

namespace IAP
{
	public class IAPPurchase : MonoBehaviour
	{
		public Sdkbox.IAP IapSdk;
		public string IapName;
		
		public void Purchase()
		{
			if (Init.GameMode.IsUnderground)
			{
				BypassPurchase();
			}
			else
			{
				IapSdk.purchase(IapName);
			}
		}

		private void BypassPurchase()
		{
			// The handler must sit on the same GameObject as IapSdk.
			var iapHandler = IapSdk.gameObject.GetComponent<IAPCallbackHandler>();
			var product = new Sdkbox.Product {name = IapName};
			iapHandler.OnPurchaseSuccessful(product);
		}
	}
}

/*
 * Connects the Sdkbox store callbacks to the shop UI and the saved story. Callbacks that touch UI
 * or save data wrap their work in an action on _dispatcher, and Update runs the queued actions in
 * order on the next frame. Refreshed prices go to the child IAPPriceDisplay with the same IapName,
 * and then a restore is requested. Restored or bought products unlock the premium recycler or add
 * gems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IAP
{
	public class IAPCallbackHandler : MonoBehaviour
	{
		private IAPPriceDisplay[] _iapPriceDisplays;
		private IAPGemValue[] _iapGemValues;
		private IAPPremiumRecycler _iapRecycler;

		/// <summary>
		/// Update empties this queue completely on every frame, so an action added during the drain
		/// also runs in that same frame.
		/// </summary>
		private readonly Queue<Action> _dispatcher = new Queue<Action>();

		public void Awake()
		{
			_iapPriceDisplays = GetComponentsInChildren<IAPPriceDisplay>();
			_iapGemValues = GetComponentsInChildren<IAPGemValue>();
			_iapRecycler = GetComponentInChildren<IAPPremiumRecycler>();

			var iapSdk = GetComponent<Sdkbox.IAP>();
			// In builds whose identifier contains "underground", the store component is switched
			// off; IAPPurchase then grants products through its bypass instead.
			if (Init.GameMode.IsUnderground && iapSdk != null)
			{
				iapSdk.enabled = false;
			}
		}

		public void Update()
		{
			while (_dispatcher.Count > 0)
			{
				var task = _dispatcher.Dequeue();
				task();
			}
		}

		public void OnInitialized(bool initialized)
		{
		}

		public void OnRefresh(Sdkbox.Product[] allIap)
		{
			_dispatcher.Enqueue(() =>
			{
				Debug.Log("Retrieving IAP prices");
				foreach (var product in allIap)
				{
					var priceDisplay = _iapPriceDisplays.FirstOrDefault(d => d.IapName == product.name);
					if (priceDisplay != null)
					{
						priceDisplay.TextPrice = product.price;
					}
					Debug.Log("Refreshed: " + product.name + "(" + product.priceValue + ", " + product.price + ")");
				}

				// The restore request sits inside the queued action, so it is sent from Update
				// only after the prices have been shown.
				GetComponent<Sdkbox.IAP>().restore();
			});
		}

		public void OnRestored(Sdkbox.Product product)
		{
			if (product.name != _iapRecycler.IapName)
				return;
			
			_dispatcher.Enqueue(() =>
			{
				Init.Story.Story.Instance.HasPremiumRecycler = true;
				_iapRecycler.DisableIfPurchased();
				Debug.Log("Restored: " + product.name + "(" + product.price + ")");
			});
		}
		
		public void OnRestoreComplete(bool success, string message)
		{
			Debug.Log("Everything restored: " + success + "(" + message + ")");
		}

		public void OnPurchaseSuccessful(Sdkbox.Product product)
		{
			_dispatcher.Enqueue(() =>
			{
				HandlePurchase(product.name);
			});
		}

		private void HandlePurchase(string productName)
		{
			// SingleOrDefault throws if two gem values share this product name. When a name
			// matches both a gem value and the recycler, the gem value wins. A name that matches
			// neither still plays the sound and saves.
			var valueFound = _iapGemValues.SingleOrDefault(v => v.IapName == productName);
			if (valueFound != null)
			{
				Init.Story.Story.Instance.GemsAvailable += valueFound.NbGems;
			}
			else if (_iapRecycler.IapName == productName)
			{
				Init.Story.Story.Instance.HasPremiumRecycler = true;
				_iapRecycler.DisableIfPurchased();
			}

			AudioController.Play("EGP_Reward Coin Signal 06_mono");
			Init.Story.Story.Instance.Save();
		}
	}
}

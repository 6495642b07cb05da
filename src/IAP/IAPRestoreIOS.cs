/*
 * Hides its own GameObject at start; ClickToRestore asks _iap to restore purchases when one is
 * assigned.
 */
using UnityEngine;

namespace IAP
{
	public class IAPRestoreIOS : MonoBehaviour
	{
		public Sdkbox.IAP _iap;

		private void Start()
		{
			gameObject.SetActive(false);
		}

		private void ClickToRestore()
		{
			if (_iap != null)
			{
				_iap.restore();
			}
		}
	}
}

using UnityEngine;

namespace IAP
{
	public class IAPRestoreIOS : MonoBehaviour
	{
		public Sdkbox.IAP _iap;

		private void Start()
		{
			// Hidden except on iOS.
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				gameObject.SetActive(false);
		}

		/// <summary>
		/// Does nothing when no SDK component is assigned.
		/// </summary>
		private void ClickToRestore()
		{
			if (_iap != null)
			{
				_iap.restore();
			}
		}
	}
}

/*
 * Drives two settings buttons: one signs in to or out of the social service, the other toggles the
 * stored auto-login flag. Labels are refreshed when the object is enabled and after each click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OnlineServices
{
	public class SocialLogin : MonoBehaviour
	{
		public GameObject LoginButton;
		public GameObject AutoLoginButton;

		public Text LoginText;
		public Text AutoLogText;

		void OnEnable()
		{
			SetAutoLoginButtonText(SocialServices.AutoLogin);
			SetLoginButtonText(SocialServices.IsInitialized());
		}

		public void OnLogButtonClick()
		{
			if (SocialServices.IsInitialized())
			{
				SocialServices.LogOut();
				SetLoginButtonText(false);
			}
			else
			{
				// The label changes only when the sign-in callback reports its result, showing
				// LOGOUT on success.
				SocialServices.LogIn(SetLoginButtonText);
			}
		}

		public void OnAutoLogButtonClick()
		{
			SocialServices.AutoLogin = !SocialServices.AutoLogin;
			SetAutoLoginButtonText(SocialServices.AutoLogin);
		}

		void SetLoginButtonText(bool on)
		{
			LoginText.text = (on ? "LOGOUT" : "LOGIN");
		}

		void SetAutoLoginButtonText(bool on)
		{
			AutoLogText.text = "AUTO LOGIN: " + (on ? "ON" : "OFF");
		}
	}

}

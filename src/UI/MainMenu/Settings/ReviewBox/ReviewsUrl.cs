/*
 * Opens outside pages from menu buttons: a store rating page chosen by platform, a pre-filled
 * contact mail, and the studio's web and social pages.
 */
using Init;
using UnityEngine;

namespace UI.MainMenu.Settings.ReviewBox
{
	public class ReviewsUrl : MonoBehaviour
	{
		public void RateOnStore()
		{
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				// On Android the store link depends on GameMode.IsUnderground. Platforms other
				// than Android and iOS fall back to a web store page.
				if (GameMode.IsUnderground)
				{
					Application.OpenURL("amzn://apps/android?p=com.example.yamgun.underground");
				}
				else
				{
					Application.OpenURL("market://details?id=com.example.yamgun");
				}

				break;

			case RuntimePlatform.IPhonePlayer:
				Application.OpenURL("itms-apps://itunes.apple.com/app/yamgun/idYOUR_APP_STORE_ID");
				break;

			default:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.yamgun");
				break;
			}
		}

		public void ContactUs(string mailbody)
		{
			string email = "info@studio.example";
			string subject = MyEscapeURL("YAMGUN review");
			string body = MyEscapeURL(mailbody);
			Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
		}

		public void OpenDKWebsite()
		{
			Application.OpenURL("http://www.studio.example");
		}

		public void OpenFacebook()
		{
			Application.OpenURL("https://www.facebook.com/examplestudio");
		}

		public void OpenTwitter()
		{
			Application.OpenURL("https://twitter.com/examplestudio");
		}

		string MyEscapeURL(string url)
		{
			return WWW.EscapeURL(url).Replace("+", "%20");
		}
	}
}

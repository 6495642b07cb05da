/*
 * Activates the Google Play Games platform and signs in at start when auto-login is on. A failed
 * sign-in sets LoginDenied, after which Init returns immediately for as long as the static field
 * stays set.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;
using GooglePlayGames.BasicApi;

namespace OnlineServices
{
	public class SocialServices : MonoBehaviour
	{
		private static bool LoginDenied;

		public static bool AutoLogin
		{
			// Stored in PlayerPrefs as an int, and defaults to on (1) when never set.
			get { return PlayerPrefs.GetInt("GPGAutoLogin", 1) > 0; }
			set { PlayerPrefs.SetInt("GPGAutoLogin", value ? 1 : 0); }
		}

		// Use this for initialization
		void Start()
		{
			if (!IsInitialized())
				Init();
		}

		public static void Init()
		{
			if (LoginDenied)
				return;

			PlayGamesPlatform.Activate();

			if (AutoLogin)
				LogIn(success => LoginDenied = !success);
		}

		public static bool IsInitialized()
		{
			return Social.localUser.authenticated;
		}

		public static void LogIn(Action<bool> callback)
		{
			Social.localUser.Authenticate(callback);
		}

		public static void LogOut()
		{
			((PlayGamesPlatform)Social.Active).SignOut();
		}
	}
}

// Stand-in for the sign-in service (Google Play Games): the local player; signing in always succeeds.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Signed in");
            if (callback != null) callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("Signed out");
        }
    }
}

// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesLocalUser): the user of this device,
// signed in by Authenticate when the host gave one. The picture is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public PlayGamesLocalUser(string id, string idToken, string accessToken, string email)
        {
            this.id = id;
            this.idToken = idToken;
            this.accessToken = accessToken;
            Email = email;
        }

        public bool authenticated { get; internal set; }

        public string id { get; private set; }

        public string idToken { get; private set; }

        public string accessToken { get; private set; }

        public string Email { get; private set; }

        public Texture2D image
        {
            get { return authenticated ? new Texture2D(96, 96) : null; }
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = id != null;
            callback(authenticated);
        }
    }
}

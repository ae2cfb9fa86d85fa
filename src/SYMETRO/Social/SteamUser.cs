/*
 * Implements ILocalUser as a plain holder: authenticated, id and userName are set from outside,
 * and every other member returns a fixed value.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SocialPlatforms;

namespace SYMETRO.Social
{
    public class SteamUser : ILocalUser
    {
        private bool _authenticated;
        private string _id;
        private string _userName;

        public bool authenticated
        {
            get { return _authenticated; }
            set { _authenticated = value; }
        }

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// No friends list, image or friend status is provided; the user always reports Online and
        /// not underage.
        /// </summary>
        public IUserProfile[] friends
        {
            get { return null; }
        }

        public bool isFriend
        {
            get { return false; }
        }

        public UserState state
        {
            get { return UserState.Online; }
        }

        public bool underage
        {
            get { return false; }
        }

        public Texture2D image
        {
            get { return null; }
        }

        /// <summary>
        /// Neither Authenticate overload nor LoadFriends does anything or invokes its callback, so
        /// authentication changes only through the authenticated setter.
        /// </summary>
        public void Authenticate(Action<bool, string> callback)
        {
        }

        public void Authenticate(Action<bool> callback)
        {
        }

        public void LoadFriends(Action<bool> callback)
        {
        }
    }
}

// Stand-in for the Unity engine's SocialPlatforms.Impl.LocalUser (plain: never signed in, see README).
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Social.Active.Authenticate(this, callback);
		}

		public void LoadFriends(Action<bool> callback)
		{
			Social.Active.LoadFriends(this, callback);
		}

		public IUserProfile[] friends
		{
			get { return new IUserProfile[0]; }
		}

		/// <summary>
		/// Always false here, even when a platform set as Social.Active reports a sign-in; Unity's
		/// value can change.
		/// </summary>
		public bool authenticated
		{
			get { return false; }
		}

		public string userName
		{
			get { return "Uninitialized"; }
		}

		public string id
		{
			get { return "0"; }
		}

		public UserState state
		{
			get { return UserState.Offline; }
		}

		public Texture2D image
		{
			get { return null; }
		}
	}
}

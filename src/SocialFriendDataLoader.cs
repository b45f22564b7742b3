/*
 * Fills a friend slot with a name and picture from a friend id, a SocialUserFriend, or the local
 * player. An id is looked up at once if SocialFriendsManager has friends loaded. Otherwise the
 * slot is cleared to show the id, friends are requested, and OnFacebookFriendsLoaded finishes the
 * lookup. A cached picture from SocialTextureCacheManager is used directly. Otherwise a request is
 * queued on requestDispatcher, the default texture is shown, and Update swaps in the cached
 * picture once it arrives.
 */
using UnityEngine;

public class SocialFriendDataLoader : MonoBehaviour
{
	public  SocialTextureLoader requestDispatcher;
	public	GUI3DText username;
	public	GUI3DObject friendImage;
	public  int maxUsernameLen = 10;
	
	/// <summary>
	/// Default picture, taken from the image material's texture the first time UpdateUserImage runs
	/// on an unskinned image.
	/// </summary>
	private Texture2D nopicTexture;
	
	/// <summary>
	/// Id waiting for the friends list; cleared once a friend object is loaded.
	/// </summary>
	private string friendIdToLoad;
	private SocialUserFriend friend;
	
	/// <summary>
	/// False while a picture is still awaited, and only then does Update poll the cache.
	/// </summary>
	private bool loaded;
	
	public void Start()
	{
		if (friend == null)
		{
			UpdateUserImage();
		}
	}
	
	public void LoadFriend(string id)
	{
		friendIdToLoad = id;
		if (SocialFriendsManager.Instance.FriendsLoaded)
		{
			SocialUserFriend dataFriend = SocialFriendsManager.Instance.GetFriend(id);
			if (dataFriend != null)
			{
				LoadFriend(dataFriend);
			}
			else
			{
				Clear(id);
			}
		}
		else
		{
			Clear(id);
			friendIdToLoad = id;
			// Removing before adding keeps a single subscription when LoadFriend is called
			// repeatedly before the list arrives.
			SocialFriendsManager.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
			SocialFriendsManager.Instance.OnFacebookFriendsLoaded += OnFacebookFriendsLoaded;
			SocialFriendsManager.Instance.RequestFriends();
		}
	}
	
	private void OnFacebookFriendsLoaded()
	{
		SocialFriendsManager.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
		
		if (!string.IsNullOrEmpty(friendIdToLoad))
		{
			SocialUserFriend friend = SocialFriendsManager.Instance.GetFriend(friendIdToLoad);
			if (friend != null)
			{
				LoadFriend(friend);
			}
			else
			{
				Clear(friendIdToLoad);
			}
		}
	}
	
	public void LoadFriend(SocialUserFriend friend)
	{
		if (friend == null)
		{
			return;
		}
		
		friendIdToLoad = null;
		this.friend = friend;
		UpdateUserName();
		UpdateUserImage();
	}
	
	public void LoadPlayer()
	{
		friendIdToLoad = null;
		friend = new SocialUserFriend();
		friend.Id = GamePlayer.FacebookPlayerId;
		friend.Name = GamePlayer.PlayerName;
		friend.Picture = GamePlayer.PlayerPicture;
		
		LoadFriend(friend);
	}
	
	public void Clear(string defaultName = "")
	{
		friend = null;
		
		if (username)
		{
			username.Text = defaultName;
			username.RefreshText();
		}
		
		UpdateUserImage();
	}
	
	private void UpdateUserName()
	{
		if (username && friend != null)
		{
			string name = friend.Name;
			// Long names are cut and given an ellipsis: with maxUsernameLen 10, a 14-letter name
			// shows its first 10 letters plus three dots.
			if (name.Length > maxUsernameLen)
				name = name.Substring(0, maxUsernameLen) + "...";
			username.Text = name;
			username.RefreshText();
		}
	}
	
	private void UpdateUserImage()
	{
		if (friendImage)
		{
			friendImage.RefreshUV();
			
			// try to identify unity no pic image.
			if (!nopicTexture && !friendImage.IsSkinned)
			{
				if (friendImage.ImageMaterial.mainTexture)
					nopicTexture = (Texture2D)friendImage.ImageMaterial.mainTexture;
				else
					Debug.LogError("Missing 'friend face' texture in material "+friendImage.ImageMaterial);
			}
			
			if (friend != null && !string.IsNullOrEmpty(friend.Picture128))
			{
				
				if (SocialTextureCacheManager.ContainsTexture(friend.Picture128))
				{
					loaded = true;
					LoadTexture(SocialTextureCacheManager.GetTexture(friend.Picture128));
				}
				else
				{
					requestDispatcher.AddRequest(friend.Picture128);
					loaded = false;
					LoadTexture(nopicTexture);
				}
			}
			else
			{
				loaded = true;
				LoadTexture(nopicTexture);
			}
		}
	}
	
	private void LoadTexture(Texture2D tex)
	{
		friendImage.ImageMaterial.mainTexture = tex;
		friendImage.RefreshUV();
	}
	
	public void Update()
	{
		if (!loaded && friendImage && friend != null && !string.IsNullOrEmpty(friend.Picture128) && SocialTextureCacheManager.ContainsTexture(friend.Picture128))
		{
			UpdateUserImage();
		}
	}
}

/*
 * Displays one pooled friend row. Refresh writes the name, shows the challenge button only for
 * friends who can be challenged, and shows a cached photo or the placeholder. OnActivePage also
 * asks the select-friend GUI to download a missing photo. Update polls the texture cache every
 * frame, so the photo appears once the download is cached. Clicking the button reports the
 * friend's id to that same GUI.
 */
using UnityEngine;

public class VersusFriendItem : GUI3DPooledPageSliderItem<VersusFriendData, VersusMultiplayerSelectFriendPage>
{
    public GUI3DText username;
    public GUI3DObject bar;
    public GUI3DButton button;
    public GUI3DObject friendImage;
    
    /// <summary>
    /// Captured from the image material on the first Refresh, before any friend photo replaces it,
    /// so it keeps the prefab's placeholder texture for later rows.
    /// </summary>
    private Texture2D nopicTexture;

    protected override void Awake()
    {
        base.Awake();
        button.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnButtonClick);
    }
    
    private void OnButtonClick(GUI3DOnClickEvent evt)
    {
        MonoBehaviorSingletonGUI3D<VersusMultiplayerSelectFriendGUI>.Instance.OnFriendSelected(Item.id);
    }

	public override void Refresh ()
	{
        if (username)
        {
            username.Text = Item.name;
            username.RefreshText();
        }
        
        if (nopicTexture == null) nopicTexture = (Texture2D)friendImage.ImageMaterial.mainTexture;
        
        if (Item.canBeChallenged)
        {
            button.SetVisible(true);
        }
        else 
        {
            button.SetVisible(false);
        }
        
        if (friendImage)
        {
            friendImage.RefreshUV();
            if (!string.IsNullOrEmpty(Item.url))
            {
                // Refresh only reads the cache; downloads are requested in OnActivePage.
                if (SocialTextureCacheManager.ContainsTexture(Item.url))
                {
                    LoadTexture(SocialTextureCacheManager.GetTexture(Item.url));
                }
                else 
                {
                    LoadTexture(nopicTexture);
                }
            }
        }
    }
    
    protected override void OnActivePage()
    {
        if (friendImage)
        {
            friendImage.RefreshUV();
            if (!string.IsNullOrEmpty(Item.url))
            {
                if (SocialTextureCacheManager.ContainsTexture(Item.url))
                {
                    LoadTexture(SocialTextureCacheManager.GetTexture(Item.url));
                }
                else 
                {
                    MonoBehaviorSingletonGUI3D<VersusMultiplayerSelectFriendGUI>.Instance.AddRequest(Item.url);
                    LoadTexture(nopicTexture);
                }
            }
        }
    }

	private void LoadTexture(Texture2D tex)
	{
        friendImage.ImageMaterial.mainTexture = tex;
        friendImage.RefreshUV();
	}
	
	/// <summary>
	/// Runs every frame and reassigns the texture whenever the cache holds this url, including
	/// after the photo has already been applied.
	/// </summary>
	public void Update()
	{
        if (SocialTextureCacheManager.ContainsTexture(Item.url))
        {
            LoadTexture(SocialTextureCacheManager.GetTexture(Item.url));
        }
	}
}

/*
 * Fills one pooled leaderboard row from its LeaderboardScoreData item: name, rank, score, level,
 * bar skin and player picture. The row whose name equals the fixed own-rank string gets the
 * own-row bar and a green name. Other rows get the half-transparent bar and a white name. Pictures
 * come from SocialTextureCacheManager by url; when a picture is missing on page activation, a
 * request is queued with LeaderboardGUI.
 */
using UnityEngine;

public class LeaderboardScoreItem : GUI3DPooledPageSliderItem<LeaderboardScoreData, LeaderboardPage>
{
    public GUI3DText levelText;
    public GUI3DText rank;
    public GUI3DText score;
    public GUI3DText username;
    public GUI3DObject bar;
    public GUI3DObject friendImage;

    private Texture2D nopicTexture;
    public GUI3DText veryFar;


	/* ======================== */
    public override void Refresh()
    {
        username.Text = Item.playerName;
        // For the own-rank row, a score under 200000 or a rank of 10000 shows the green fixed text
        // and a rank of *.
        if (Item.playerName == "我的排名"
			&& (MyRank.myScore < 200000|| MyRank.myRank == 10000))
        {
            veryFar.Color = Color.green;
            veryFar.RefreshText();
            veryFar.Text = "万里之外";
            rank.Text = "*";    
        }

        else
        {
            veryFar.Text = " ";
            // Otherwise the shown rank is shifted by one when MyRank.myScore beats this row's
            // score: rank 4 with score 300 against myScore 500 shows 5.
            if (MyRank.myScore > Item.score)
            {
                rank.Text = (Item.rank + 1).ToString();
            }
            else
                rank.Text = Item.rank.ToString();
        }
        score.Text = Item.score.ToString();

        levelText.Number = Item.level;

        if (Item.playerName == "我的排名")
        {
            bar.DuplicateMaterial = true;
            bar.RefreshMaterial(GUI3DSkinType.LeaderboardMyBar, true);
            bar.RefreshUV();
            username.Color = Color.green;
            username.RefreshText();
        }
        else
        {
            bar.color = new Color(1f, 1f, 1f, 0.5f);
            bar.DuplicateMaterial = true;
            bar.RefreshMaterial(GUI3DSkinType.LeaderboardBar, true);
            bar.RefreshUV();
            username.Color = Color.white;
            username.RefreshText();
        }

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
            // Unlike Refresh, activation queues a request for a url that is not yet cached.
            if (!string.IsNullOrEmpty(Item.url))
            {
                if (SocialTextureCacheManager.ContainsTexture(Item.url))
                {
                    LoadTexture(SocialTextureCacheManager.GetTexture(Item.url));
                }
                else
                {
                    MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.AddRequest(Item.url);
                    LoadTexture(nopicTexture);
                }
            }
        }
    }

    private void LoadTexture(Texture2D tex)
    {
    }

    public void Update()
    {
        // Verificam tot timpul daca nu putem incarca o poza
        if (SocialTextureCacheManager.ContainsTexture(Item.url))
        {
            LoadTexture(SocialTextureCacheManager.GetTexture(Item.url));
        }
    }
}

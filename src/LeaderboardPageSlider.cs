/*
 * Page slider for leaderboard score pages that forwards its refresh hook and queue clearing to the
 * LeaderboardGUI singleton.
 */
using UnityEngine;

public class LeaderboardPageSlider : GUI3DPooledPageSlider<LeaderboardScoreData, LeaderboardPage>
{
    public override void OnRefresh()
    {
        MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.OnSlide();
    }

    public override void OnPreRefresh()
    {
    }

    public void ClearQueue()
    {
        MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.ClearRequestQueue();
    }
}

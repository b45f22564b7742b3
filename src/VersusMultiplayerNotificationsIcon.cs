/*
 * Shows a badge with the number of pending plus unseen versus matches, recomputed every frame
 * while showing is true. OnEnable hides the icon and sets showing once: true when no gui3d is
 * assigned or while it is showing.
 */
using UnityEngine;

public partial class VersusMultiplayerNotificationsIcon : MonoBehaviour 
{
    public GUI3DObject icon;
    public GUI3DText counter; 
    public GUI3D gui3d;
    
    private bool showing = false;
    private int lastTotal = 0;
    
    public bool includePendingMatches = true;
    public bool includeFinishedMatches = true;
    
    public void OnEnable()
    {
        icon.SetVisible(false);
        lastTotal = 0;
        if (gui3d == null || gui3d.IsShowing)
        {
            showing = true;
            UpdateIcon();
        }
        else showing = false;
    }
    
    /// <summary>
    /// The two flags choose which lists count; for example, 2 pending and 1 unseen with
    /// includeFinishedMatches off gives 2. A total of zero keeps the icon hidden and hides the
    /// counter.
    /// </summary>
    private void UpdateIcon()
    {
        icon.SetVisible(false);
        
        VersusMatchListData  pending = MonoBehaviorSingleton<VersusListManager>.Instance.pendingMatches;
        int pendingCount = 0;
        if (includePendingMatches) pendingCount = pending.GetCount();
        
        VersusMatchListData unseen = MonoBehaviorSingleton<VersusListManager>.Instance.unseenMatches;
        int unseenCount = 0;
        if (includeFinishedMatches) unseenCount = unseen.GetCount();
        
        int total = pendingCount + unseenCount;
        
        if (total > 0)
        {
            // The "0" format prints the whole number without group separators.
            counter.Text = total.ToString("0");
            icon.SetVisible(true); 
            counter.SetVisible(true);
        }
        else
        {
            counter.SetVisible(false);
        }
        counter.RefreshText();
        OnAspectChanged();
    }
    
    public void Update()
    {
        if (showing)
        {
            UpdateIcon();
        }
    }
}

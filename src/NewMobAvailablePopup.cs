/*
 * Fills the new-mob popup on enable from the first popup parameter. It records that mob as the
 * last known one, shows its subtitle and, when the icon group, id and skin all resolve, shows its
 * icon scaled to fit a square of MAX_MOB_ICON_SIZE. Otherwise the icon is hidden.
 */
using UnityEngine;

public class NewMobAvailablePopup : MonoBehaviour
{
    private const float MAX_MOB_ICON_SIZE = 180f;

    public GUI3DText MobSubtitle;
    public GUI3DObject MobIcon;

    private GUI3DPopup popup;
    private FredMobData mobData;

    public void OnEnable()
    {
        if(popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }
        if(popup != null && popup.Params != null && popup.Params.Length > 0)
        {
            // The first parameter is read as FredMobData and its id is stored before any UI is
            // filled, so the mob counts as seen as soon as the popup opens.
            mobData = popup.Params[0] as FredMobData;
            
            FredMobCompletedMobs.SetLastKnownMobId(mobData.ChallengeId);
            
            MobSubtitle.Text = mobData.DefSubtitle;
            
            if(!string.IsNullOrEmpty(mobData.IconId) && !string.IsNullOrEmpty(mobData.IconGroup))
            {
                GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(mobData.IconGroup, mobData.IconId);
                if(skin != null)
                {
                    // The size is zeroed first, so the size check below passes only if
                    // RefreshMaterial gave the object a new nonzero size.
                    MobIcon.ObjectSize = Vector2.zero;
                    MobIcon.RefreshMaterial((GUI3DSkinType)skin.id);
                    if(MobIcon.ObjectSize.x > 0f && MobIcon.ObjectSize.y > 0f)
                    {
                        // Scales down to fit but never up: a 360x240 icon gives min(1, 0.5, 0.75)
                        // = 0.5, and a 100x100 icon gives min(1, 1.8, 1.8) = 1.
                        float scale = Mathf.Min(1f, Mathf.Min(MAX_MOB_ICON_SIZE / MobIcon.ObjectSize.x, MAX_MOB_ICON_SIZE / MobIcon.ObjectSize.y));
                        MobIcon.transform.localScale = new Vector3(scale, scale, 1f);
                    }
                    MobIcon.SetVisible(true);
                }
                else
                {
                    MobIcon.SetVisible(false);
                }
            }
            else
            {
                MobIcon.SetVisible(false);
            }
        }
    }
}

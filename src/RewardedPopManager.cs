/*
 * Fills a popup with the avatar held in the static item each time the popup is enabled. It shows
 * the avatar's icon, a "Name ( Description )" line and up to four skill icons, then clears item so
 * each entry is shown once.
 */
using UnityEngine;


public class RewardedPopManager : MonoBehaviour {
    public GUI3DObject avatarIcon;
    public GUI3DText avatarIntroduction;
    public GUI3DObject[] avatarskills;
    /// <summary>
    /// OnEnable reads this once and sets it back to null, so it must be assigned before every
    /// enable that should show an avatar.
    /// </summary>
    public static ItemInfo item;
    void OnDisable()
    {
    }

    void OnEnable()
    {
        // Every skill slot is hidden through its parent object first, so a slot stays hidden
        // unless the item names a picture for it; when item is null, only this step runs.
        for (int i = 0; i < avatarskills.Length; i++)
        {
            avatarskills[i].transform.parent.gameObject.SetActive(false);
        }
        if (item!=null)
        {
              avatarIcon.RefreshMaterial(item.PictureGroup, item.PictureName);
              avatarIntroduction.Text = item.Name+ " ( " + item.Description+ " ) ";
            
              // Slot i uses SkillPictureName(i+1) from the shared SkillPictureGroup, so
              // avatarskills needs at least four entries whenever the fourth name is set.
              if (item.SkillPictureGroup!=null&&item.SkillPictureGroup!=string.Empty)
              {
                  if (!string.IsNullOrEmpty(item.SkillPictureName1))
                  {
                      avatarskills[0].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName1);
                      avatarskills[0].transform.parent.gameObject.SetActive(true);
                  }
                  if (!string.IsNullOrEmpty(item.SkillPictureName2))
                  {
                      avatarskills[1].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName2);
                      avatarskills[1].transform.parent.gameObject.SetActive(true);
                  }
                  if (!string.IsNullOrEmpty(item.SkillPictureName3))
                  {
                      avatarskills[2].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName3);
                    avatarskills[2].transform.parent.gameObject.SetActive(true);
                  }
                  if (!string.IsNullOrEmpty(item.SkillPictureName4))
                  {
                      avatarskills[3].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName4);
                    avatarskills[3].transform.parent.gameObject.SetActive(true);
                  }
              }
            item = null;
        }
    }
}

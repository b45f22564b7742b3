/*
 * Fills the daily-reward popup from the DailyRewardMgr passed as its first popup parameter. It
 * highlights the consecutive days reached and shows the money earned as "+amount".
 */
using UnityEngine;

public class DailyRewardPopup : MonoBehaviour
{
	public GUI3DFrame[] Days;
	public string FrameOnSkinGroup = string.Empty;
	public string FrameOnSkinName = string.Empty;
	public string FrameOffSkinGroup = string.Empty;
	public string FrameOffSkinName = string.Empty;
	public GUI3DText SkulliesEarned;
	
	private GUI3DPopup popup;
	
	void OnEnable()
	{
		if (popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}
		
		if (popup != null && popup.Params != null && popup.Params.Length > 0)
		{
			DailyRewardMgr drm = popup.Params[0] as DailyRewardMgr; 
			if (drm != null)
			{
				SetDay(drm.ConsecutiveDays);
			}
			
			if (SkulliesEarned != null)
			{
				SkulliesEarned.Text = "+" + drm.MoneyEarned;
			}
		}
	}
	
	public void SetDay(int day)
	{
		// Only the first day frames are refreshed: for day 3, frames 0 and 1 get the off skin and
		// frame 2 the on skin. day must not exceed Days.Length.
		for (int i=0; i<day; i++)
		{
			GUI3DSkinType skinType = GUI3DSkinType.None;
			if (i == day - 1)
			{
				skinType = GUI3DGlobalParameters.Instance.GetSkinType(FrameOnSkinGroup, FrameOnSkinName);
			}
			else
			{
				skinType = GUI3DGlobalParameters.Instance.GetSkinType(FrameOffSkinGroup, FrameOffSkinName);
			}
			
			Days[i].RefreshMaterial(skinType);
		}
	}
}

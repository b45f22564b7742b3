/*
 * On release, either exits through MM directly for two app ids or asks for confirmation in a popup
 * and quits only on Yes.
 */
using System;
using UnityEngine;
public class QuitGameButton : MonoBehaviour
{
	
	private GUI3DButton button = null;

    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent += this.OnRelease;
    }
    
    private void OnDisable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= this.OnRelease;
    }
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
        // For these two app ids no confirmation is shown, and the object's name is passed to
        // MM.exitGame.
        if(MM.GetAppid().Equals("9217") || MM.GetAppid().Equals("9251"))
        {
            MM.exitGame(gameObject.name);
        }
        else
        {
            // The popup text asks whether to exit the game, with an exit button label; OnClose
            // receives the answer.
            GUI3DPopupManager.Instance.ShowPopup("Confirm", "确定要退出游戏吗?","退出", OnClose);
        }
	}
    
    public void OnClose(GUI3DPopupManager.PopupResult res)
    {
        // Any other result leaves the game running.
        if(res == GUI3DPopupManager.PopupResult.Yes)
        {
            Application.Quit();
        }
    }
}

/*
 * Routes clicks by the GameObject's name: btn_DuiHuan calls MM.showDuiHuan and btn_GengDuo calls
 * MM.showMore.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class GengDuoButton : MonoBehaviour
{
    private static Dictionary<string, int> hg;

    public void Awake()
    {
        this.GetComponent<GUI3DButton>().ClickEvent += OnGengDuoButtonClick;
        // Only btn_GengDuo is deactivated, and only when MM.GetAppid() is not "9217"; objects with
        // other names stay active.
        if (!(MM.GetAppid()).Equals("9217") && name == "btn_GengDuo") {
            this.gameObject.SetActive(false);
        }
    }

    void OnGengDuoButtonClick(GUI3DOnClickEvent evt)
    {
        Debug.Log(this.name);
        switch (name)
        {
            case "btn_DuiHuan":
                Debug.Log("兑换");
                MM.showDuiHuan("Shop","DuiHuanOperation");

                break;
            case "btn_GengDuo":
                Debug.Log("更多");
                MM.showMore();
                break;

        }

    }
}

/*
 * On Awake, shows dianxinShow and hides dianxinNoShow when MM's app id equals "9217", and does the
 * reverse otherwise; each object is skipped if it is unassigned.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class DianXinShow : MonoBehaviour 
{
    public int ItemID;
    public GUI3DText text;
    public string Content=string.Empty;

    public GameObject dianxinShow;
    public GameObject dianxinNoShow;
    void Awake()
       
    {

        bool show = MainMenuQuit.isDianxin ? MM.GetMSICardID() == 3 : false;

        if (dianxinShow)
        {
            dianxinShow.SetActive(MM.GetAppid().Equals("9217"));
        }

        if (dianxinNoShow)
        {
            dianxinNoShow.SetActive(!MM.GetAppid().Equals("9217"));
        }
    }
}

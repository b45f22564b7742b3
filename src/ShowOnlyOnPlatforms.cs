using UnityEngine;

public class ShowOnlyOnPlatforms : MonoBehaviour
{

    public RuntimePlatform[] platforms;
    public bool Disable;
    public bool DisableIfNotOuya;
    public bool DisableOnOuya = true;
    public bool showOnAmazonKindle = true;
    
    private GUI3DObject guiObject;
    private GUI3DText text;

    void OnEnable()
    {
        if(guiObject == null)
        {
            guiObject = GetComponent<GUI3DObject>();
        }
        if(text == null)
        {
            text = GetComponent<GUI3DText>();
        }

        bool visible = isVisible();

        // When hidden, the text component is used first, then the GUI3DObject. The whole
        // GameObject is deactivated only if neither is present. Nothing is re-shown when visible.
        if(visible == false)
        {
            if(text != null)
            {
                text.SetVisible(false);
            }
            else if(guiObject != null)
            {
                guiObject.SetVisible(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With no platforms listed, the result is !Disable. With platforms listed, a matching platform
    /// is visible only when Disable and DisableIfNotOuya are false and showOnAmazonKindle is true,
    /// and no match returns Disable. With the defaults, a matching platform is shown.
    /// </summary>
    private bool isVisible()
    {
        bool result = false;

        if(platforms != null && platforms.Length > 0)
        {
            foreach(RuntimePlatform platform in platforms)
            {
                if(Application.platform == platform)
                {
                    return (!Disable && !DisableIfNotOuya && showOnAmazonKindle);
                }
            }
            result = Disable;
        }
        else
        {
            result = !Disable;
        }

        return result;
    }
}

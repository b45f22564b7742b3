/*
 * When the button is released, opens the store link held in androidURL and logs a more-games stat
 * carrying gameIdForFlurry, subscribing only while enabled.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
    public string gameIdForFlurry;
    public string androidURL;
    public string iOSURL_iPhone_And_iPod;
    public string iOSURL_iPad;
    public string kindleURL;

    private GUI3DButton button = null;

    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        // Paired with the removal in OnDisable so repeated enable cycles never stack handlers.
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
        Application.OpenURL(androidURL);
        // Logged after the link is opened, with gameIdForFlurry as the event's value.
        StatsManager.LogEvent(StatVar.MORE_GAMES, gameIdForFlurry);
    }
}

/*
 * Applies a new quality level whenever the option group on the same object changes. It reads the
 * level from the newly active checkbox and tells the main menu player when one exists. The handler
 * is subscribed only while enabled.
 */
using UnityEngine;

public class SelectQualitySettings : MonoBehaviour
{
    //  Properties
    private GUI3DOption options;
    
    private void OnEnable()
    {
        if(options == null)
        {
            options = GetComponent<GUI3DOption>();
        }
        options.OptionChangedEvent += this.OnOptionChanged;
    }
    
    private void OnDisable()
    {
        if(options == null)
        {
            options = GetComponent<GUI3DOption>();
        }
        options.OptionChangedEvent -= this.OnOptionChanged;
    }

    private void OnOptionChanged(GUI3DOnOptionChangedEvent evt)
    {
        // The active checkbox must carry a QualitySettingCheckbox, because its QualitySetting is
        // the value applied.
        QualitySettingCheckbox checkBox = evt.ActiveCheckbox.GetComponent<QualitySettingCheckbox>();
        ConfigParams.Quality newQuality = checkBox.QualitySetting;
        ConfigParams.Instance.SetQualitySettings(newQuality);

        // The main menu player is told only when its singleton is available, so outside the main
        // menu only the setting changes.
        if (MonoBehaviorSingleton<MainMenuPlayer>.IsAvailable())
        {
            MainMenuPlayer.Instance.OnQualityChanged();
        }
    }
}

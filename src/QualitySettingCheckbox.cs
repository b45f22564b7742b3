/*
 * Ticks the checkbox on the same object only when the current quality setting equals this
 * component's QualitySetting, refreshing on both Awake and OnEnable.
 */
using UnityEngine;

public class QualitySettingCheckbox : MonoBehaviour
{
    public ConfigParams.Quality QualitySetting;

    private GUI3DCheckbox checkbox;

    private void Awake()
    {
        this.Refresh();
    }

    private void OnEnable()
    {
        this.Refresh();
    }

    private void Refresh()
    {
        if(checkbox == null)
        {
            checkbox = GetComponent<GUI3DCheckbox>();
        }

        if(ConfigParams.Instance.GetQualitySettings() == QualitySetting)
        {
            // Both the start status and the live state are set, so the initial and current values
            // agree.
            checkbox.StartCheckStatus = true;
            checkbox.Checked = true; 
        }
        else
        {
            checkbox.StartCheckStatus = false;
            checkbox.Checked = false;
        }
    }
}

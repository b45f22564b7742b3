/*
 * Displays a short progress popup for a single mission, filled in by
 * MissionMonthDayManager.ShowChange. Awake publishes the instance and hides the object until Show
 * is called.
 */
using System;
using UnityEngine;

public class MissionMonthDayShow : MonoBehaviour
{
    public static MissionMonthDayShow Instance;
    public GUI3DObject Icon;
    public GUI3DText missionDescriptionText;
    public GUI3DText progressText;
    public GUI3DProgressBar progressBar;
    public GameObject[] level_Num;
    private float timeStart;
    private float timeShow = 1f;

    private void Awake()
    {
        Instance = this;
        this.Hide();
    }

    public void Hide()
    {
        Debug.LogWarning("隐藏");
        base.gameObject.SetActive(false);
    }

    public void Show(string describe, float stageNum, float totalNum, int skinID, int num)
    {
        // Nothing is shown unless GameModeManager allows missions in the current mode.
        if (GameModeManager.AllowMissions())
        {
            this.missionDescriptionText.Text = string.Format(describe, totalNum);
            // Progress is clamped to 0..total before the percent is truncated; for example, 25 of
            // 40 gives 62.
            stageNum = Mathf.Clamp(stageNum, 0f, totalNum);
            this.progressBar.Progress = (int) ((stageNum / totalNum) * 100f);
            this.progressText.Text = ((int) stageNum) + "/" + ((int) totalNum);
            this.Icon.RefreshMaterial((GUI3DSkinType)skinID, true);
            base.gameObject.SetActive(true);
            // Every level_Num marker is switched off except the one at index num.
            for (int i = 0; i < this.level_Num.Length; i++)
            {
                this.level_Num[i].SetActive(false);
                if (i == num)
                {
                    this.level_Num[num].SetActive(true);
                }
            }
            this.timeStart = Time.time;
        }
    }

    private void Update()
    {
        if ((Time.time - this.timeStart) >= this.timeShow)
        {
        }
    }
}

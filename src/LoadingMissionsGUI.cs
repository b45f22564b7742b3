/*
 * Fills the loading screen's MissionGUI slots with the active missions on the first Update after
 * each enable. Slots with no mission and slots beyond the Missions array are skipped.
 */
using UnityEngine;

public class LoadingMissionsGUI : MonoBehaviour
{
    public MissionGUI[] Missions = null;

    /// <summary>
    /// Set on enable so that the work runs later, in Update.
    /// </summary>
    private bool firstUpdate = false;
    void OnEnable()
    {
        firstUpdate = true;
    }

    private void Update()
    {
        if (firstUpdate)
        {
            firstUpdate = false;
            Reset();
        }
    }

    private void Reset()
    {
        if (Missions != null)
        {
            for (int i = 0; i < MissionsManager.Instance.GetActiveMissionsSlotsCount(); i++)
            {
                Mission mission = MissionsManager.Instance.GetActiveMission(i);

                if (mission != null && i < Missions.Length)
                {
                    Missions[i].UpdateMission(mission);
                }
            }
        }
    }
}

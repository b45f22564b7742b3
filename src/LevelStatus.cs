/*
 * Shows the player's level, XP stars and active missions when the panel is enabled. Enabling only
 * raises a flag, and the first Update after that runs Reset. Reset picks the level bar whose star
 * count matches the XP the current level needs and replays its intro transitions. It then fills
 * the stars from the current XP and passes each active mission to its MissionGUI slot.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour
{
    [System.Serializable]
    public class LevelBar
    {
        public GUI3DTransition LevelBarPanel;
        public GUI3DTransition LevelTextPanel;
        public GUI3DObject[] Stars;
        public GUI3DObject[] DisabledStars;
        public GUI3DText Level;
    }

    public LevelBar[] LevelBars;
    public MissionGUI[] Missions = null;

    private LevelBar currentLevelBar;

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
        RefreshLevel(LevelUpManager.Instance.CurrentLevel);

        if (Missions != null)
        {
            for (int i = 0; i < MissionsManager.Instance.GetActiveMissionsSlotsCount(); i++)
            {
                Mission mission = MissionsManager.Instance.GetActiveMission(i);

                // Slots with no mission, and slots beyond the Missions array, are skipped.
                if (mission != null && i < Missions.Length)
                {
                    Missions[i].UpdateMission(mission);
                }
            }
        }
    }

    private void RefreshStars(int xp, int level)
    {
        // Stars below the XP count are lit and the rest are greyed. With 5 needed and 3 earned,
        // stars 0 to 2 are lit and stars 3 and 4 are disabled. Stars and DisabledStars need at
        // least as many entries as the level needs.
        for (int i = 0; i < LevelUpManager.GetXPCountForLevel(level); i++)
        {
            if (i < xp)
            {
                currentLevelBar.Stars[i].SetVisible(true);
                currentLevelBar.DisabledStars[i].SetVisible(false);
            }
            else
            {
                currentLevelBar.Stars[i].SetVisible(false);
                currentLevelBar.DisabledStars[i].SetVisible(true);
            }
        }
    }

    private void RefreshLevel(int level)
    {
        int maxXP = LevelUpManager.GetXPCountForLevel(level);

        if (currentLevelBar != null)
        {
            // The previous bar is reset with StartOnEnable off before a new one is picked.
            currentLevelBar.LevelBarPanel.StartOnEnable = false;
            currentLevelBar.LevelBarPanel.Reset();
        }

        // If no bar has a matching star count, the previous bar stays current, or none on the
        // first call.
        for (int i = 0; i < LevelBars.Length; i++)
        {
            if (LevelBars[i].Stars.Length == maxXP)
            {
                currentLevelBar = LevelBars[i];
                break;
            }
        }

        if (currentLevelBar != null)
        {
            currentLevelBar.LevelBarPanel.StartOnEnable = true;
            currentLevelBar.LevelBarPanel.Reset();
            currentLevelBar.LevelBarPanel.StartIntroTransition();

            currentLevelBar.LevelTextPanel.Reset();
            currentLevelBar.LevelTextPanel.StartIntroTransition(true);

            currentLevelBar.Level.Text = level.ToString();
        }

        RefreshStars(LevelUpManager.Instance.CurrentXP, level);
    }
}

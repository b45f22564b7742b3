/*
 * Shows a countdown and progress bar for versus races whose end condition id is 0, reading the
 * time limit from the level data; other races play the outro instead. Start and OnEnable run the
 * same setup. Update writes the remaining whole seconds, clamped to the limit, and the elapsed
 * percentage, and eases guang toward a point 10 units past the bar's EndSegment child.
 */
using UnityEngine;

public class VersusTimeGUI : MonoBehaviour {

    public GUI3DText textTime;
    public GUI3DProgressBar bar;
    public Transform endBar;
    public Transform guang;
    private GUI3DTransition transition;

    private float needTime;
    // Use this for initialization
    void Start() {

        endBar = bar.transform.FindChild("EndSegment");

        transition = GetComponent<GUI3DTransition>();

        if(MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.EndConditionId == 0) {
            needTime = MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.EndConditionData;
            Debug.Log("需要的时间    " + needTime);

            textTime.Text = (int)(GameLogic.RaceTime - needTime) + "";

            bar.Progress = 100;
            transition.StartIntroTransition();
        } else {
            transition.StartOutroTransition();
        }
    }

    // Update is called once per frame
    void Update() {

        // Remaining seconds are truncated before clamping, so 60 - 14.6 = 45.4 shows 45; once past
        // the limit the text stays at 0.
        textTime.Text = Mathf.Clamp((int)(needTime - GameLogic.RaceTime), 0, needTime) + "";

        // Progress is the elapsed time over the limit as a percentage: 15 seconds into a 60-second
        // limit gives 25, capped at 100.
        bar.Progress = Mathf.Clamp((int)((GameLogic.RaceTime / needTime) * 100), 0, 100);

        if(endBar == null) {
            endBar = bar.transform.FindChild("EndSegment");
        }
        if(endBar != null)
            guang.localPosition = Vector3.Lerp(guang.localPosition, endBar.localPosition + new Vector3(10, 0, 0), 0.02f);
    }

    private void OnDisable() {

    }
    private void OnEnable() {

        transition = GetComponent<GUI3DTransition>();

        if(MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.EndConditionId == 0) {
            needTime = MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.EndConditionData;
            Debug.Log("需要的时间    " + needTime);

            textTime.Text = (int)(GameLogic.RaceTime - needTime) + "";

            bar.Progress = 100;
            transition.StartIntroTransition();
        } else {
            transition.StartOutroTransition();
        }

        if(endBar == null) {
            endBar = bar.transform.FindChild("EndSegment");
        }
    }
}

/*
 * Fills the pause panel's goal rows from VersusManager's PauseData when enabled in any versus
 * mode, and logs which child button was released. Awake hooks OnRelease to the GUI3DButtons under
 * this object. OnEnable calls OnRefreshUI, which marks the three star goals and up to two special
 * conditions as done or not done.
 */
using UnityEngine;

public class VersusPauseManager : MonoBehaviour
{
    public GUI3DText Num_Resurrection;
    public GUI3DText Num_Shield;
    public GUI3DText Num_Sprint;
    public GUI3DObject Gift_chaozhi;
    public GUI3DObject Gift_tehui;
    public GUI3DButton[] pause_btn_all;

    /// <summary>
    /// Five rows are expected: three star goals, then two special conditions.
    /// </summary>
    public LevelMember[] levelMembers;

    void Update()
    {
    }

    void OnRefreshUI()
	{	
        Debug.Log("开始刷新UI       ！！！！！！！！！！！");
        VersusEndData VersusResultData = MonoBehaviorSingleton<VersusManager>.Instance.PauseData();

		float count = VersusResultData.OneStarData;      
		float total = VersusResultData.OneStarTargetData;      
		// Marks a goal done when the count reaches the target, or a race-time goal while the time
		// is within it, as VersusManager counts the stars.
		levelMembers[0].SetResult( ( VersusResultData.OneStarId == DataIds.TotalRaceTime ? count <= total : count >= total ), string.Format(SelectLevelManager.TransformType(VersusResultData.OneStarId),VersusResultData.OneStarTargetData));

        count = VersusResultData.TwoStarData;
        total = VersusResultData.TwoStarTargetData;
		levelMembers[1].SetResult( ( VersusResultData.TwoStarId == DataIds.TotalRaceTime ? count <= total : count >= total ), string.Format(SelectLevelManager.TransformType(VersusResultData.TwoStarId),VersusResultData.TwoStarTargetData));

        count = VersusResultData.ThreeStarData;
        total = VersusResultData.ThreeStarTargetData;
		levelMembers[2].SetResult( ( VersusResultData.ThreeStarId == DataIds.TotalRaceTime ? count <= total : count >= total ),string.Format(SelectLevelManager.TransformType(VersusResultData.ThreeStarId),VersusResultData.ThreeStarTargetData));


        // A special condition with id None hides its whole row through the parent of its Finished
        // marker. Indices 3 and 4 are touched in both branches, so levelMembers needs at least
        // five entries.
        if (VersusResultData.SpecialCondition1Id != DataIds.None)
        {
            count = VersusResultData.SpecialCondition1Data;
            total = VersusResultData.SpecialCondition1TargetData;
			levelMembers[3].SetResult( ( VersusResultData.SpecialCondition1Id == DataIds.TotalRaceTime ? count <= total : count >= total ), string.Format(SelectLevelManager.TransformType(VersusResultData.SpecialCondition1Id),total));
            levelMembers[3].Finished.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            levelMembers[3].Finished.transform.parent.gameObject.SetActive(false);
        }

        if (VersusResultData.SpecialCondition2Id != DataIds.None)
        {
            count = VersusResultData.SpecialCondition2Data;
            total = VersusResultData.SpecialCondition2TargetData;
			levelMembers[4].SetResult( ( VersusResultData.SpecialCondition2Id == DataIds.TotalRaceTime ? count <= total : count >= total ), string.Format(SelectLevelManager.TransformType(VersusResultData.SpecialCondition2Id),total));
            levelMembers[4].Finished.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            levelMembers[4].Finished.transform.parent.gameObject.SetActive(false);
        }
        Debug.Log("完成刷新UI       ！！！！！！！！！！！");
	}

    void Awake()
    {
        // This runs once; the call without includeInactive skips inactive children, so only
        // buttons active at Awake are hooked.
        GUI3DButton[] tempBtn = GetComponentsInChildren<GUI3DButton>();
        for (int i = 0; i < tempBtn.Length; i++)
        {
            tempBtn[i].ReleaseEvent += OnRelease;
        }
    }
	
	private void OnRelease( GUI3DOnReleaseEvent evt )
	{
		// Dispatch is on the released object's name, so a renamed button no longer matches any
		// case, and unknown names do nothing.
		switch( evt.Target.name )
		{
	      case "Item_Resurrection":
		    Debug.Log("点击复活道具");
		    break;
          case "Item_Shield":
          Debug.Log("点击护盾道具");
          break;
          case "Item_Sprint":
          Debug.Log("点击冲刺道具");
		    break;
          case "Gift_tehui":
          Debug.Log("点击特惠礼包");
          break;
          case "Gift_chaozhi":
          Debug.Log("点击超值礼包");
          break;

		}
	}
    void OnDisable()
    {
    }
    void OnEnable()
    {
		// Outside versus modes the rows keep whatever they last showed.
		if( GameModeManager.IsAnyVersusMode() )
		{
            OnRefreshUI();
        }
    }
}

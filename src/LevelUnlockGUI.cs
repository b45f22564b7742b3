/*
 * Plays the difficulty-unlock sequence across four markers indexed 0 to 3, and that same index
 * selects entries in skins, disabledSkins, DiffObjects, DiffPos and Particles. SetReward, or the
 * Testing path in OnEnable, paints levels up to currentLevel enabled and the rest disabled, then
 * subscribes OnPopTransitionEnd. When the popup ends, the marker moves from DiffPos[currentLevel]
 * to DiffPos[unlockedLevel], and when that move ends the new level is painted enabled and its
 * particles play. Each handler unsubscribes itself as it fires, and OnDisable removes both.
 */
using UnityEngine;

// /////////////////////////////////////////////////////////////
//
public class LevelUnlockGUI : MonoBehaviorSingletonGUI3D<LevelUnlockGUI>
{
	public GUI3DPopFrontTransition MarkerPopupTransition;
	public MarkerMoveTransition MarkerMoveTransition;
	public GUI3DObject[] DiffObjects;
	public Vector3[] DiffPos;
	public ParticleSystem[] Particles;
	public GUI3DText Meters;
	
	public bool Testing;
	public int TestLevel = 0;
	public int TestUnlockedLevel = 1;
	
	private int currentLevel;
	private int unlockedLevel = 1;
	private GUI3DSkinType[] skins;
	private GUI3DSkinType[] disabledSkins;
	protected override void Initialize()
	{
		base.Initialize();
		disabledSkins = new GUI3DSkinType[4];
		disabledSkins[0] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Easy_Mode_Disabled");
		disabledSkins[1] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Normal_Mode_Disabled");
		disabledSkins[2] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Hard_Mode_Disabled");
		disabledSkins[3] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Nightmare_Mode_Disabled");
		
		skins = new GUI3DSkinType[4];
		skins[0] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Easy_Mode_Enabled");
		skins[1] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Normal_Mode_Enabled");
		skins[2] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Hard_Mode_Enabled");
		skins[3] = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Nightmare_Mode_Enabled");
	}
	
	/// <summary>
	/// The sound plays on every enable. Only the Testing path starts MarkerPopupTransition; with
	/// the defaults, level 0 is enabled and the marker runs from DiffPos[0] to DiffPos[1].
	/// </summary>
	void OnEnable()
	{
        MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_LEVEL_UP);

		if(Testing)
		{
			currentLevel = TestLevel;
			unlockedLevel = TestUnlockedLevel;
			
			for(int a = 0;a < 4;a++)
			{
				if(a <= currentLevel)
					UnlockLevel(a);
				else
					LockLevel(a);
			}
			
			
			MarkerPopupTransition.TransitionEndEvent += OnPopTransitionEnd;
		
			MarkerMoveTransition.SetValues(DiffPos[currentLevel], DiffPos[unlockedLevel]);
			MarkerMoveTransition.Reset();
			
			MarkerPopupTransition.StartIntroTransition();
		}		
	}

	public void SetReward(RewardsManager.Reward reward)
	{
		if(reward != null)
		{
			RewardsManager.AddRewardToInventory(reward);
			
			// For example, difficulty 2 gives unlockedLevel 2 and currentLevel 1, so levels 0 and
			// 1 are enabled and levels 2 and 3 stay disabled until the move ends. Difficulty 0
			// (currentLevel -1) and difficulty 4 (currentLevel 3) skip this setup, though the
			// reward is still added to the inventory.
			unlockedLevel = (int)reward.Difficulty;
			currentLevel = unlockedLevel - 1;
			
			if(currentLevel >= 0 && currentLevel != 3)
			{
				for(int a = 0;a < 4;a++)
				{
					if(a <= currentLevel)
						UnlockLevel(a);
					else
						LockLevel(a);
				}
				
				
				
				MarkerPopupTransition.TransitionEndEvent += OnPopTransitionEnd;
		
				MarkerMoveTransition.SetValues(DiffPos[currentLevel], DiffPos[unlockedLevel]);
			}
		}
	}

	// /////////////////////////////////////////////////////////////
	//
	void OnDisable()
	{
		MarkerPopupTransition.TransitionEndEvent -= OnPopTransitionEnd;
		MarkerMoveTransition.TransitionEndEvent -= OnMoveTransitionEnd;
	}
	
	// /////////////////////////////////////////////////////////////
	//
	void OnPopTransitionEnd(GUI3DOnTransitionEndEvent evt)
	{
		// Unsubscribing first stops a later pop end from starting the move again. The move handler
		// is attached only now, so it answers to this move alone.
		MarkerPopupTransition.TransitionEndEvent -= OnPopTransitionEnd;
		MarkerMoveTransition.TransitionEndEvent += OnMoveTransitionEnd;
		
		MarkerMoveTransition.SetValues(DiffPos[currentLevel], DiffPos[unlockedLevel]);
		MarkerMoveTransition.StartIntroTransition();
	}
	
	// /////////////////////////////////////////////////////////////
	//
	void OnMoveTransitionEnd(GUI3DOnTransitionEndEvent evt)
	{
		MarkerMoveTransition.TransitionEndEvent -= OnMoveTransitionEnd;
		
		UnlockLevel(unlockedLevel);
		Particles[unlockedLevel].Play();
	}
	
	// /////////////////////////////////////////////////////////////
	//
	void UnlockLevel(int level)
	{
		GUI3DSkinType skin = skins[level];
		DiffObjects[level].RefreshMaterial(skin);
	}
	
	// /////////////////////////////////////////////////////////////
	//
	void LockLevel(int level)
	{
		GUI3DSkinType skin = disabledSkins[level];
		DiffObjects[level].RefreshMaterial(skin);
	}
}

/*
 * Runs a mystery box screen: the box waits closed, a tap rotates it to TargetAngle, its parts
 * open, and a random reward is granted and shown with its name, item object and fireworks. State
 * moves Closed, Opening, Opened. Update watches the rotation and parts while Opening and reads
 * input in the other states, opening on the first tap and running "GoNext" on a later one. Reset
 * runs on Awake, enable and disable, hiding all reward objects, setting the prompt text and
 * resetting every transition.
 */
using UnityEngine;

public class MysteryBox : MonoBehaviour
{
	public ParticleSystem fireworks;
	public enum States
	{
		Closed = 0,
		Opening,
		Opened,
	}

	[System.Serializable]
	public class Reward
	{
		public RewardsManager.RewardType Type;
		public GameObject Item;
		public int Count;
	}

	public float RotSpeed = 250;
	public float TargetAngle = 0;
	public MysteryBoxPart[] BoxParts;
	public GUI3DSlideBounceTransition StartTransition;
	public GUI3DSlideTransition Transition;
	public GUI3DTransition ObjectTransition;
	public GUI3DTransition NameTransition;
	public GUI3DTransition RewardTransition;
	public GUI3DText NameText;
	public GUI3DText TapToContinue;

	private RotateGUI rotateGUI;

	public States State;
	public Reward[] Items;

	private void Awake()
	{
		GUI3DLocalization.Instance.Load("MysteryBox");
		rotateGUI = GetComponent<RotateGUI>();
		Reset();
	}
	
	public void Open()
	{
		rotateGUI.RotateTo(TargetAngle, RotSpeed);
		State = States.Opening;
	}

	private void Reset()
	{
		State = States.Closed;
		// Every reward's Item must be assigned, since each one is deactivated here.
		foreach (Reward reward in Items)
		{
			reward.Item.SetActive(false);
		}
		TapToContinue.Text = GUI3DLocalization.Instance.GetText("TapToContinue", "TapToOpen", "!BAD TEXT!");
		string Vstring = null;
		// Some devices get their own prompt text; elsewhere Vstring stays null and the default
		// text is kept.
		if (QualityManager.IsNvidiaShield())
		{
			Vstring = GUI3DLocalization.Instance.GetText("TapToContinue", "TapToOpen-Shield", "!BAD_TEXT!");
		}
		if (Vstring != null)
		{
			TapToContinue.Text = Vstring;
		}
		StartTransition.Reset();
		Transition.Reset();
		ObjectTransition.Reset();
		NameTransition.Reset();
		RewardTransition.Reset();
	}

	private void OnEnable()
	{
		Reset();
		StartTransition.StartIntroTransition();
	}

	private void OnDisable()
	{
		Reset();
	}

	private void SelectItem()
	{
		if (Items != null && Items.Length > 0)
		{
			RewardsManager.Reward reward = MonoBehaviorSingleton<RewardsManager>.Instance.GetRandomMysteryBoxReward();
			if (reward != null)
			{
				// The reward goes into the inventory before display, so it is granted even if no
				// Items entry matches its type.
				RewardsManager.AddRewardToInventory(reward);
				for (int i = 0; i < Items.Length; i++)
				{
					if (Items[i].Type == reward.Type)
					{
						if (reward.Type == RewardsManager.RewardType.Gems)
						{
							Items[i].Item.SetActive(true);
							// For gems, matching entries are shown in order until one whose Count
							// is at least the reward count or is 0: entries of 10 and 50 with a
							// reward of 30 both appear.
							if (reward.Count <= Items[i].Count || Items[i].Count == 0)
							{
								break;
							}
						}
						else
						{
							Items[i].Item.SetActive(true);
							break;
						}
					}
				}
				NameText.Text = reward.Name;
			}
			// These run even when no reward came back, leaving NameText as it was.
			NameTransition.StartIntroTransition();
			RewardTransition.StartIntroTransition();
			if((bool)fireworks)
			{
				fireworks.Stop();
				fireworks.Clear();
				fireworks.Play();
			}
			TapToContinue.Text = GUI3DLocalization.Instance.GetText("TapToContinue", "TapToContinue", "!BAD TEXT!");
			string Vstring=null;
			if (QualityManager.IsNvidiaShield())
			{
				Vstring = GUI3DLocalization.Instance.GetText("TapToContinue", "TapToContinue-Shield", "!BAD_TEXT!");
			}
			if (Vstring != null)
			{
				TapToContinue.Text = Vstring;
			}
		}
	}

	private void Update()
	{	
		switch (State)
		{
			case States.Opening:
				// Exact float comparison; it relies on RotateGUI setting angle to the target on
				// arrival.
				if (rotateGUI.angle == TargetAngle)
				{
					// Each frame, parts still Closed are told to open; the first part found Opened
					// switches the box to Opened, so SelectItem runs only once.
					foreach (MysteryBoxPart BP in BoxParts)
					{
						if (BP.State == MysteryBoxPart.States.Closed)
						{
							BP.Open();
						}
						else if (BP.State == MysteryBoxPart.States.Opened)
						{
							State = States.Opened;
							Transition.StartIntroTransition();
							rotateGUI.RotateFree();
							ObjectTransition.StartIntroTransition();
							this.SelectItem();
							break;
						}
					}
				}
				break;
			
			default:
				// Escape counts as a tap here as well.
				if (Input.GetButtonDown("Fire1") || GUI3DPadController.CheckPadFire() || Input.GetKeyDown(KeyCode.Escape))
				{
					if (State == States.Closed)
					{
						Open();
					}
					else
					{
						MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
					}
				}
				break;
		}
	}
}

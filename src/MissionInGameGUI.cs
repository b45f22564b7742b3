/*
 * Shows in-game mission updates one at a time. Progress events and completion events that are not
 * skips queue missions. Each frame the panel's transition is hidden, Update takes the oldest
 * queued mission, draws it through UpdateMission and plays the intro. While the panel shows,
 * MissionGUI's Update keeps its progress current.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionInGameGUI : MissionGUI
{
	public GUI3DTransition transition;
	
	private List<Mission> missionsQueue = new List<Mission>();
	
	public override void Awake()
	{
		base.Awake();
		
		MissionsManager.Instance.OnMissionProgress += this.OnMissionProgress;
		MissionsManager.Instance.OnMissionCompleted += this.OnMissionCompleted;
	}
	
	public override void OnDestroy()
	{
		// Unsubscribes only while the manager still exists at teardown.
		if (MissionsManager.IsAvailable()) {
			MissionsManager.Instance.OnMissionProgress -= this.OnMissionProgress;
			MissionsManager.Instance.OnMissionCompleted -= this.OnMissionCompleted;
		}
		
		base.OnDestroy();
	}
	
	void OnMissionProgress (Mission mission) {
		EnqueueMission(mission);
	}
	
	void OnMissionCompleted (Mission mission, bool isSkip) {
		if (!isSkip) {
			EnqueueMission(mission);
		}
	}
	
	void EnqueueMission (Mission mission) {
		// A mission already queued moves to the back rather than appearing twice.
		if (missionsQueue.Contains(mission)) {
			missionsQueue.Remove(mission);
		}
		
		missionsQueue.Add(mission);
	}
	
	void ShowNextMissionInQueue () {
		if (missionsQueue.Count > 0) {
			Mission mission = missionsQueue[0];
			
			missionsQueue.RemoveAt(0);
			
			UpdateMission(mission);
			
			Show();
		}
	}
	
	public override void Update ()
	{
		if (transition.CurrentState != GUI3DTransition.States.Hide) {
			base.Update();
		} else {
			ShowNextMissionInQueue();
		}
	}
	
	private void Show()
	{
		transition.StartIntroTransition();
	}
	
	public bool IsShowing()
	{
		return transition.CurrentState != GUI3DTransition.States.Hide;
	}
}

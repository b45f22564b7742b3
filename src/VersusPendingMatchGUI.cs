/*
 * One row of the pending matches list, filled from a VersusMatchData by Refresh. Refresh loads the
 * sender through the list's shared dispatcher. When the match's versus data is found, it also
 * shows attempts, time, and the vehicle and difficulty icons. Play hands the match to the list
 * GUI.
 */
using UnityEngine;

public class VersusPendingMatchGUI : GUI3DPooledPageSliderItem<VersusMatchData, VersusPendingMatchesListPage>
{
	public SocialFriendDataLoader friendDataLoader;
	public GUI3DText retries;
	public GUI3DText time;
	public GUI3DObject vehicleIcon;
	public GUI3DObject difficultyIcon;
	public GUI3DButton playButton;
	
	protected override void Awake()
	{
		base.Awake ();
		
		playButton.ClickEvent += OnPlayClick;
	}
	
	public override void Refresh()
	{
		// The dispatcher is set before each load so every row uses the list GUI's
		// SocialTextureLoader.
		friendDataLoader.requestDispatcher = MonoBehaviorSingletonGUI3D<VersusPendingMatchesListGUI>.Instance.requestDispatcher;
		friendDataLoader.LoadFriend(Item.SenderId);
		VersusMultiplayerData vmd = MonoBehaviorSingleton<VersusListManager>.Instance.GetMultiplayerById(Item.VersusId);
		
		// If no versus data matches VersusId, the texts and icons keep whatever they showed
		// before.
		if (vmd != null) {
			retries.Text = Item.SenderRetries.ToString() + " Attempts";
			
			float t = Item.SenderEndTimeMs / 1000.0f;
			// Same m:ss.hh format as the send screen: 61500 ms gives 1:01.50.
			time.Text = string.Format("{0:0}:{1:00}.{2:00}", (int)(t/60),(int)(t)%60, (int)(t*100)%100);
			
			vehicleIcon.ObjectSize = Vector2.zero;
			// No vehicle maps to the slalom icon; a value not listed leaves the icon unchanged.
			switch(vmd.track.vehicle) {
				case VehicleType.None:
					vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Slalom));
					break;
				case VehicleType.Jetpack:
					vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Jetpack));
					break;
				case VehicleType.Snowball:
					vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Snowball));
					break;
				case VehicleType.Snowmobile:
					vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Snowmobile));
					break;
				case VehicleType.Bird:
					vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Bird));
					break;
			}
			difficultyIcon.ObjectSize = Vector2.zero;
			switch(vmd.difficulty) {
				case DifficultyType.Easy:
					difficultyIcon.RefreshMaterial("Difficulties", "Easy");
					break;
				case DifficultyType.Normal:
					difficultyIcon.RefreshMaterial("Difficulties", "Normal");
					break;
				case DifficultyType.Hard:
					difficultyIcon.RefreshMaterial("Difficulties", "Hard");
					break;
			}
		}
	}
	
	private void OnPlayClick(GUI3DOnClickEvent evt) {
		// Play does nothing until an item has been assigned.
		if (Item != null) {
			MonoBehaviorSingletonGUI3D<VersusPendingMatchesListGUI>.Instance.OnMatchSelected(Item);
		}
	}
}

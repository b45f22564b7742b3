using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a race-progress strip for versus mode. The player's marker and up to three ghost markers
/// are placed along local x by how far each has travelled between the start and end flags. Start
/// shows and positions the markers when versus is active and hides the strip otherwise; Update
/// repositions them each frame while versus stays active.
/// </summary>
public class VersusPositionsGUI : MonoBehaviour {

	GUI3DTransition transition;

	public GUI3DObject player;

	//asumo que hay 3 en orden de creación. Pero fijo que no estan ordenados por distancia, porque no hay versus en sumergido
	public GUI3DObject ghost1;
	public GUI3DObject ghost2;
	public GUI3DObject ghost3;
	public float halfWidth;
	
	public void Awake() { 
		transition = GetComponent<GUI3DTransition>();
	}
	

    public void Start() {
		if(MonoBehaviorSingleton<VersusManager>.Instance.IsVersusActive){
			Show();
			UpdatePositions();
		}else{
			Hide();
		}
        
    }

	public void Show(){
		transition.StartIntroTransition();
	}
	
	public void Hide(){
		transition.StartOutroTransition();
	}

	public void Update(){

		if(MonoBehaviorSingleton<VersusManager>.Instance.IsVersusActive){
			UpdatePositions();
		}


	}

	private void UpdatePositions(){
		Show();

		List<GhostAvatar> ghosts = MonoBehaviorSingleton<GhostManager>.Instance.GetGhosts();
		// Markers are bound to ghosts by list index; any slot beyond the ghost count is passed
		// null and hidden.
		UpdateAvatarPosition( player , CharHelper.GetAvatar());
		if(ghosts.Count>0)
			UpdateAvatarPosition( ghost1 , ghosts[0]);
		else
			UpdateAvatarPosition( ghost1 , null);

		if(ghosts.Count>1)
			UpdateAvatarPosition( ghost2 , ghosts[1]);
		else
			UpdateAvatarPosition( ghost2 , null);

		if(ghosts.Count>2)
			UpdateAvatarPosition( ghost3 , ghosts[2]);
		else
			UpdateAvatarPosition( ghost3 , null);

	}

	private void UpdateAvatarPosition(GUI3DObject guiObject, Avatar avatar){

		if(avatar){
			guiObject.SetVisible(true);

			float distance;

			//We differ here because ghosts would need siginificant not neccesary changes. this will do it for now ;)
			if( avatar as GhostAvatar ){
				distance = (avatar as GhostAvatar).ghostRecordingPlayer.travelledDistanceAbsolute;
			}else{
				distance = avatar.physics.lastChunkBelowHitInfo.pathDistanceAbsolute;
			}


			distance -= VersusTrackGenerator.Instance.StartFlagPosition;
			
			float totalDistance = VersusTrackGenerator.Instance.EndFlagPosition - VersusTrackGenerator.Instance.StartFlagPosition;
			
			// A zero-length track leaves the marker where it is instead of dividing by zero.
			if(totalDistance != 0){
				
				float rawNormalDistance = distance / totalDistance;
				
				rawNormalDistance = Mathf.Clamp01(rawNormalDistance);
				
				Vector3 position = guiObject.transform.localPosition;
				
				// Maps progress from 0..1 to -halfWidth..+halfWidth: with halfWidth 100, a runner
				// 75% of the way along sits at x = 50.
				position.x = (rawNormalDistance - 0.5f) * 2 * halfWidth;
				
				guiObject.transform.localPosition = position;
				
			}
		}else{
			guiObject.SetVisible(false);
		}

	}



}

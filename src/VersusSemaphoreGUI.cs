using UnityEngine;

/// <summary>
/// Runs the start-light countdown for versus races. Show lights all three columns red and plays the
/// intro. Update then reads the VersusManager's normalized start delay: at 1 or more all columns
/// are red, each quarter below that turns one more column yellow, and below 0.25 all are green. The
/// panel hides itself once the delay time reaches zero.
/// </summary>
public class VersusSemaphoreGUI : MonoBehaviorSingletonGUI3D<VersusSemaphoreGUI> {

	const int LIGHTS_COUNT = 5;

	public GUI3DTransition transition;

	public GameObject[] redLights;
	public GameObject[] yellowLights;
	public GameObject[] greenLights;

	bool showing = false;

	enum LightState {
		Red,
		Yellow,
		Green
	}

	/// <summary>
	/// The states applied on the previous call, so a sound plays only when the light pattern
	/// changes.
	/// </summary>
	LightState oldState1;
	LightState oldState2;
	LightState oldState3;


	protected override void Initialize(){

		// Each colour array must hold exactly five lights; a shorter one makes the static
		// UpdateLights index out of range.
		if( redLights.Length != LIGHTS_COUNT || yellowLights.Length != LIGHTS_COUNT || greenLights.Length != LIGHTS_COUNT ){
			Debug.LogError("Missing lights!");
		}

	}

	public void Show(){
		showing = true;


		// No sound plays here, but the all-red states are stored, so the first all-red Update
		// stays silent.
		UpdateLights( LightState.Red, LightState.Red, LightState.Red , false);



		transition.StartIntroTransition();
	}

	public void Update(){
		if(showing){
			
			if(MonoBehaviorSingleton<VersusManager>.Instance.StartDelayTimeNormalized >= 1){
				
				UpdateLights( LightState.Red, LightState.Red, LightState.Red , true);
				
			}else if(MonoBehaviorSingleton<VersusManager>.Instance.StartDelayTimeNormalized >= 0.75f){
				
				UpdateLights( LightState.Yellow, LightState.Red, LightState.Red  , true);
				
			}else if(MonoBehaviorSingleton<VersusManager>.Instance.StartDelayTimeNormalized >= 0.50f){
				
				UpdateLights( LightState.Yellow, LightState.Yellow, LightState.Red , true);
				
			}else if(MonoBehaviorSingleton<VersusManager>.Instance.StartDelayTimeNormalized >= 0.25f){
				
				UpdateLights( LightState.Yellow, LightState.Yellow, LightState.Yellow  , true);
				
			}else{
				
				UpdateLights( LightState.Green, LightState.Green, LightState.Green  , true);
				
			}

			if(MonoBehaviorSingleton<VersusManager>.Instance.StartDelayTime <= 0){

				showing = false;
				transition.StartOutroTransition();

			}

		}

	}

	private void UpdateLights(LightState state1,LightState state2,LightState state3, bool playSound ){

		if(playSound){
			// A change to all green plays the race-start sound and any other change plays the
			// countdown beep; for example, going from Y Y R to Y Y Y beeps once.
			if(state1 != oldState1 || state2 != oldState2 || state3 != oldState3){
				if(state1 == LightState.Green && state2 == LightState.Green && state3 == LightState.Green){
					MonoBehaviorSingleton<SoundManager>.Instance.PlayFx<SndIdInGame>(SndIdInGame.SND_RACE_START);
				}else{
					MonoBehaviorSingleton<SoundManager>.Instance.PlayFx<SndIdInGame>(SndIdInGame.SND_RACE_COUNTDOWN);
				}
			}

		}

		UpdateLights( LightState.Green, greenLights, state1, state2, state3);
		UpdateLights(LightState.Yellow, yellowLights, state1, state2, state3);
		UpdateLights(LightState.Red, redLights, state1, state2, state3);

		oldState1 = state1;
		oldState2 = state2;
		oldState3 = state3;

	}

	/// <summary>
	/// Lights mirror around the centre: state1 drives slots 0 and 4, state2 drives slots 1 and 3,
	/// and state3 drives slot 2. Each colour's light is on only where that colour is the state, so
	/// one colour shows per slot.
	/// </summary>
	private static void UpdateLights(LightState stateId, GameObject[] lights,
	                                 LightState state1,LightState state2,LightState state3){
		lights[0].SetActive(stateId == state1);
		lights[4].SetActive(stateId == state1);
		
		lights[1].SetActive(stateId == state2);
		lights[3].SetActive(stateId == state2);
		
		lights[2].SetActive(stateId == state3);
	}



}

/*
 * Runs the opening cutscene before a run. It shows the intro scene and queues the player, camera
 * and reaper animations. While active it copies its own timeScale field to Time.timeScale and
 * watches for the skip input. Finishing fades the screen out, and OnFadeOut then restores the
 * avatar, switches to the game or tutorial HUD, resets game logic and fades back in. Initialize
 * decides whether the intro plays, and Reset restarts it while it is still active.
 */
using UnityEngine;
public class IntroductionManager : MonoBehaviorSingleton<IntroductionManager> {
    public Camera introCamera;
    public GameObject playerContainer;
    public GameObject grimmyContainer;
    public OuthouseDestruction outhouse;
    public Transform introductionContainer;
    private bool skipped;
    public float timeScale = 1;
    public bool introductionActive = true;
    public bool hasFnishedbefore = true;
    public bool hasbefore=true;
    protected override void Initialize () {
        introductionContainer.gameObject.SetActive(false);
        hasbefore = !GameModeManager.HasShowIntroduction();
        // hasbefore is true only when the intro has not been shown yet, so the intro plays only
        // when the mode asks for it and it has not been shown.
        introductionActive = GameModeManager.ShowIntroduction() &&hasbefore;
        if(introductionActive) {
            StartIntroduction(true);
        }
    }
    public bool IsIntroductionActive() {
        return introductionActive;
    }
    public bool IsSkipped() {
        return skipped;
    }
    public void StartIntroduction(bool hud)
    {
        hasFnishedbefore = false;
       introductionContainer.gameObject.SetActive(true);
        this.GetComponent<Animation>().Play("Introduction_TimeScale");
        if (hud)
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoIntroHud");
        }
        // Removes the IntroductionContainer component, if there is one, before the sequences
        // start.
        if (introductionContainer && introductionContainer.GetComponent<IntroductionContainer>())
        {
            Destroy(introductionContainer.GetComponent<IntroductionContainer>());
        }
        if (playerContainer) {
            // PlayQueued chains each clip after the one before it, so the player, camera and
            // reaper each run their shots in the listed order.
            playerContainer.animation.PlayQueued("Intro_Player_Fall");
            playerContainer.animation.PlayQueued("Intro_Player_Fall_Closeup");
            playerContainer.animation.PlayQueued("Intro_Player_Fall_Outhouse");

            introCamera.animation.PlayQueued("Intro_Camera_Shot_1");
            introCamera.animation.PlayQueued("Intro_Camera_Shot_2");
            introCamera.animation.PlayQueued("Intro_Camera_Shot_3");

            grimmyContainer.animation.PlayQueued("Reaper_Fall");
            grimmyContainer.animation.PlayQueued("Reaper_Outhouse");
        }
        MonoBehaviorSingleton<FogShaderManager>.Instance.SetFogFar(2000, 2100);

        // The avatar stays hidden for the whole intro and is shown again in OnFadeOut.
        CharHelper.GetAvatar().gameObject.SetActive(false);

        MonoBehaviorSingleton<SoundManager>.Instance.StopFx<SndIdInGame>(SndIdInGame.SND_SLIDING);
        MonoBehaviorSingleton<SoundManager>.Instance.PlayFx<SndIdInGame>(SndIdInGame.SND_VEHICLE_BIRD_LOOP);
    }
    public void Update() {
        if(introductionActive) {
            // Runs every frame while the intro is active, so any change to the field takes effect
            // at once.
            Time.timeScale = timeScale;
            if (AvatarInput.IsSkipPressed()) {
                FinishIntroduction();
            }
        }
    }
    public void Reset() {
        // Inside the branch below, show is always true, so a restart from Reset passes false and
        // skips the intro HUD transition.
        bool show = introductionActive;
        introductionContainer.gameObject.SetActive(false);

        MonoBehaviorSingleton<FogShaderManager>.Instance.ResetFogSettings();

        if(introductionActive) {
            StartIntroduction(!show);
        }
    }
    public void FinishIntroduction() {
        if(introductionActive) {
            CameraFade.Instance.alphaColor = Color.white;
            // The first call sets skipped and starts a 0.3 second fade that finishes in its
            // callback. A later call while still active finishes at once without waiting for the
            // fade.
            if (skipped) {
                OnFadeOut();
            } else {
                skipped = true;
                CameraFade.Instance.FadeOut(.3f, OnFadeOut);
            }
        }
    }
    private void OnFadeOut() {
        bool tutorial = TrackManager.Instance.TutorialActive;
        if (tutorial) //教学
        {
            Debug.Log(" 教学");
            (TrackManager.Instance.TutorialTrackGenerator as TutorialTrackGenerator).ActivateGUI();
        }
        else
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud");
        }

        // Also stops Update from applying timeScale and reading the skip input.
        introductionActive = false;
        CharHelper.GetAvatar().gameObject.SetActive(true);
        introCamera.gameObject.SetActive(false);

        if(tutorial) {
            LevelStartPreferences.SelectTutorial();
        }

        MonoBehaviorSingleton<SurfaceLightingManager>.Instance.LoadSelectedQualityShaders();
        GameLogic.Instance.Reset(false);

        if(GameModeManager.IsAnyVersusMode()) {
            VersusManager.Instance.Reset();
        }
        if(outhouse) {
            outhouse.Reset();
        }
        CameraFade.Instance.FadeIn(.3f);
    }
    public void PlayGrimmyBeat()
    {
        MonoBehaviorSingleton<SoundManager>.Instance.PlayFx<SndIdInGame>(SndIdInGame.SND_REAPER_CLOSE);
    }
    public void StopGrimmyBeat()
    {
        MonoBehaviorSingleton<SoundManager>.Instance.StopFx<SndIdInGame>(SndIdInGame.SND_REAPER_CLOSE);
    }
    public void SetupIntroductionPlacement()
    {
        if (introductionActive)
        {
            IntroductionTrackGenerator generator = TrackManager.Instance.IntroductionTrackGenerator as IntroductionTrackGenerator;
            Segment introSegment = generator.GetIntroSegment();
            TrackChunkBehavior firstIntroChunk = TrackManager.Instance.CurrentPath.GetFirstChunkBehaviorBelongToSegment(introSegment);
            introductionContainer.transform.position = firstIntroChunk.transform.position;
            introductionContainer.transform.rotation = firstIntroChunk.transform.rotation;
            // The avatar is placed on the middle point of the last waypoint of the first intro
            // chunk.
            Vector3 lastChunkEndPos = firstIntroChunk.chunk.waypoints[firstIntroChunk.chunk.waypoints.Length - 1].positionMiddle;
            CharHelper.GetAvatar().trans.position = lastChunkEndPos;
        }
    }
    public void AddNextChunk()
    {
        TrackManager.Instance.CurrentPath.AddChunk();
    }
}

/*
 * Pauses by saving Time.timeScale and setting it to 0, and resumes by restoring the saved value,
 * pausing and resuming sound effects alongside. The paused flag is static, so Pause can be read
 * without the instance.
 */
using UnityEngine;
public class PauseManager : MonoBehaviorSingleton<PauseManager> {
    static bool paused = false;

    public static bool Pause
    {
        get {
            return paused;
        }
    }
    protected override void Initialize() {
        paused = false;
    }
    private float timeScale=1f;
    public void SetPause(bool pause) {
        Debug.Log(pause + "设置暂停时间缩放   ***********************************" + Time.timeScale);
        MemoryUtils.DoGC();
        // Only a change of state acts, so repeated pause calls leave the saved scale intact.
        if (pause && !paused) {
            timeScale = Time.timeScale;
            Time.timeScale = 0f;

            MonoBehaviorSingleton<SoundManager>.Instance.PauseAllFx();
        }
        else if (!pause && paused) {
            Time.timeScale = timeScale;

            MonoBehaviorSingleton<SoundManager>.Instance.ResumeAllFx();
        }
        paused = pause;
    }
    /// <summary>
    /// Resumes through the countdown GUI when it exists, otherwise at once.
    /// </summary>
    public void ResumeWithCountDown() {
        MemoryUtils.DoGC();
        if (MonoBehaviorSingletonGUI3D<ResumeCountDownGUI>.Instance != null) {
            MonoBehaviorSingletonGUI3D<ResumeCountDownGUI>.Instance.ResumeGame();
        } else {
            SetPause(false);
        }
    }
}

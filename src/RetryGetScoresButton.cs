/*
 * Button, hidden in Awake, that reloads the leaderboard through the LeaderboardGUI singleton when
 * released. Its release handler is attached on enable and detached on disable.
 */
using UnityEngine;

public class RetryGetScoresButton : MonoBehaviour 
{
	private GUI3DButton button = null;

	void Awake () 
	{
		if(button == null)
			button = GetComponent<GUI3DButton>();
		button.SetVisible(false);
	}

    private void OnEnable()
    {
        if (button == null)
            button = GetComponent<GUI3DButton>();
        button.ReleaseEvent += OnRelease;
    }

    private void OnDisable()
    {
        if (button == null)
            button = GetComponent<GUI3DButton>();
        button.ReleaseEvent -= OnRelease;
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.LoadLeaderboard();
    }
}

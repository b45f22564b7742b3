using UnityEngine;

/// <summary>
/// Syncs the player's saved game with the cloud while enabled: when its scene starts and when the
/// application comes back from pause. SyncEvent reports each result. GameLogic switches it off
/// during a run.
/// </summary>
public class GD_SyncManager : MonoBehaviorSingleton<GD_SyncManager>
{
	public delegate void OnSyncEvent(bool result);

	public event OnSyncEvent SyncEvent;

	private bool syncEnabled = true;

	public void SetEnable(bool enable)
	{
		this.syncEnabled = enable;
	}

	private void Start()
	{
		this.Sync();
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			this.Sync();
		}
	}

	private void Sync()
	{
		if (this.syncEnabled)
		{
			PlayerAccount.GameData.Sync(new GameData.OnWebDataStoreRes(this.OnSync));
		}
	}

	private void OnSync(bool result)
	{
		if (this.SyncEvent != null)
		{
			this.SyncEvent(result);
		}
	}
}

using UnityEngine;

/// <summary>
/// The game's in-app purchase client over the platform store (SolriZaInApp). This build has no
/// store: nothing is ever bought or restored, and a restore ends in its error callback.
/// </summary>
public class SolnoLioInApp
{
	private static SolnoLioInApp instance;

	public static SolnoLioInApp Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SolnoLioInApp();
			}
			return instance;
		}
	}

	public void Init(string publicKey)
	{
		Debug.Log("SolnoLioInApp.Init: no in-app store");
	}

	public void Shutdown()
	{
	}

	public void RestoreTransactions(SolriZaInAppRestoreSuccess onSuccess, SolriZaInAppOnError onError, SolriZaInAppOnSuccess onPurchaseSuccess)
	{
		if (onError != null)
			onError("In-app store not available...");
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The incentives of the scene now loaded: the ones registered since the scene loaded (an
/// incentive added again with the same id replaces the old one). CheckForIncentive picks the first
/// one due, by priority (the higher first; equal priorities in the order added), and
/// ShowCurrentIncentive shows its popup; LastIncentive is the one shown last, for the popup's
/// close handler.
/// </summary>
public class IncentivesManager
{
	private static List<Incentive> incentives = new List<Incentive>();
	private static string scene;
	private static Incentive currentIncentive;
	private static Incentive lastIncentive;

	public static Incentive LastIncentive
	{
		get { return lastIncentive; }
	}

	public static void AddIncentive(Incentive incentive)
	{
		if (scene != Application.loadedLevelName)
		{
			scene = Application.loadedLevelName;
			incentives.Clear();
			currentIncentive = null;
			lastIncentive = null;
		}
		incentives.RemoveAll(x => x.Id == incentive.Id);
		int index = incentives.FindIndex(x => x.Priority < incentive.Priority);
		if (index < 0)
		{
			incentives.Add(incentive);
		}
		else
		{
			incentives.Insert(index, incentive);
		}
	}

	/// <summary>
	/// Picks the first incentive due; false when none is.
	/// </summary>
	public static bool CheckForIncentive()
	{
		currentIncentive = null;
		if (scene == Application.loadedLevelName)
		{
			foreach (Incentive incentive in incentives)
			{
				if (incentive.IsDue())
				{
					currentIncentive = incentive;
					break;
				}
			}
		}
		return currentIncentive != null;
	}

	/// <summary>
	/// Shows the popup of the incentive picked by the last check; callback gets its answer.
	/// </summary>
	public static void ShowCurrentIncentive(GUI3DPopupManager.OnCloseCallback callback)
	{
		if (currentIncentive == null)
		{
			return;
		}
		lastIncentive = currentIncentive;
		currentIncentive = null;
		lastIncentive.Show(callback);
	}
}

using UnityEngine;

/// <summary>
/// A popup offered to the player when its evaluator says so (InGameIncentives and
/// MainMenuIncentives register them with IncentivesManager). It is due when the evaluator is true,
/// at most maxMessages times (0: no limit) and at most once every playsInterval plays (0: on every
/// check). With saveShown the number of times shown and the play of the last showing are kept in
/// the player prefs, so they hold across sessions; otherwise they start again with each scene.
/// On the popup's positive answer the caller runs TransitionToExecute and then
/// TransitionEndCallback.
/// The id to follow and the horizontal offsets of the popup are taken but not used here.
/// </summary>
public class Incentive
{
	private string id;
	private int priority;
	private int playsInterval;
	private int maxMessages;
	private int messagesShown;
	private int lastShownPlaysCount = -1;
	private string popupName;
	private string popupTitle;
	private string popupText;
	private IncentiveEvaluator evaluator;
	private object[] popupParams;
	private string transitionToExecute;
	private GUI3DTransitionManager.OnTransitionExecEnd transitionEndHandler;
	private bool saveShown;

	public Incentive(string id, string nextId, int priority, int playsInterval, int maxMessages, int messagesShown,
		string popupName, string popupTitle, string popupText, int horizontalOffset, bool randomHorizontalOffset,
		IncentiveEvaluator evaluator, object[] popupParams, string transitionToExecute,
		GUI3DTransitionManager.OnTransitionExecEnd transitionEndHandler, bool saveShown)
	{
		this.id = id;
		this.priority = priority;
		this.playsInterval = playsInterval;
		this.maxMessages = maxMessages;
		this.messagesShown = messagesShown;
		this.popupName = popupName;
		this.popupTitle = popupTitle;
		this.popupText = popupText;
		this.evaluator = evaluator;
		this.popupParams = popupParams;
		this.transitionToExecute = transitionToExecute;
		this.transitionEndHandler = transitionEndHandler;
		this.saveShown = saveShown;
		if (saveShown)
		{
			this.messagesShown = PlayerPrefsWrapper.GetInt(ShownKey, messagesShown);
			this.lastShownPlaysCount = PlayerPrefsWrapper.GetInt(LastShownKey, -1);
		}
	}

	public string Id
	{
		get { return id; }
	}

	public int Priority
	{
		get { return priority; }
	}

	public string TransitionToExecute
	{
		get { return transitionToExecute; }
	}

	private string ShownKey
	{
		get { return "Incentive_" + id + "_Shown"; }
	}

	private string LastShownKey
	{
		get { return "Incentive_" + id + "_LastShown"; }
	}

	/// <summary>
	/// True when the popup may be shown again and the evaluator says it is due.
	/// </summary>
	public bool IsDue()
	{
		if (maxMessages > 0 && messagesShown >= maxMessages)
		{
			return false;
		}
		if (playsInterval > 0 && lastShownPlaysCount >= 0 && ConfigParams.Instance.PlaysCount - lastShownPlaysCount < playsInterval)
		{
			return false;
		}
		return evaluator != null && evaluator.Evaluate();
	}

	/// <summary>
	/// Shows the popup and counts the showing; callback gets the popup's answer.
	/// </summary>
	public void Show(GUI3DPopupManager.OnCloseCallback callback)
	{
		messagesShown++;
		lastShownPlaysCount = ConfigParams.Instance.PlaysCount;
		if (saveShown)
		{
			PlayerPrefsWrapper.SetInt(ShownKey, messagesShown);
			PlayerPrefsWrapper.SetInt(LastShownKey, lastShownPlaysCount);
			PlayerPrefsWrapper.Save();
		}
		Debug.Log("Incentive " + id + ": popup " + popupName);
		GUI3DPopupManager.Instance.ShowPopup(popupName, popupText, popupTitle, callback, popupParams);
	}

	/// <summary>
	/// Passes the end of TransitionToExecute on to the handler given with the incentive.
	/// </summary>
	public void TransitionEndCallback(bool res)
	{
		if (transitionEndHandler != null)
		{
			transitionEndHandler(res);
		}
	}
}

/// <summary>
/// How the previous tutorial step ended: None before any result or once its message was shown.
/// </summary>
public enum TutorialStepStatus
{
	None,
	Success,
	Fail,
}

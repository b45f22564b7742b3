/// <summary>
/// The picture shown with a tutorial text. TutorialReaperGUI indexes its frame rows by this value,
/// so the order must match those rows.
/// </summary>
public enum TutorialStepImage
{
	None,
	Tilt,
	TiltBreak,
	Tap,
	TapBreak,
	TapHold,
	ShakeAdrenalineBar,
}

using UnityEngine;

/// <summary>
/// Counter giving the effect of values constantly increasing getting their way to a target value.
/// </summary>
public class ValueCounterGUI : MonoBehaviour {
	
	public float Timer = 2;

	public delegate void OnFinalValueReached(ValueCounterGUI counter);
	public OnFinalValueReached OnFinalValueReachedEvent;
	
	private float val;

	private float interpolation;
	private float counter;
	private float lastCounter;
	
	private GUI3DText text;
	
	/* Awake
	 * Unity's default Awake event
	 */
	void Awake() {
	}
	
	/* Enable
	 * Get reference to the GUI3DText component
	 * The initial text value is based on the actual counter value
	 */
	void OnEnable ()
	{
		if (text == null) {
			text = GetComponent<GUI3DText>();
		}
		text.Text = StringUtil.FormatNumbers((int)counter);
	}
	
	/* SetFinalValue
	 * Force the final value of the counter
	 */
	public void SetFinalValue() {
		// Skipping ahead still raises the final value event, just like counting to the end.
		counter = val;
		text.Text = StringUtil.FormatNumbers((int)counter);
		
		if (OnFinalValueReachedEvent != null) {
			OnFinalValueReachedEvent(this);
		}
		enabled = false;
	}
	
	/* SetValue
	 * Sets the counter or progress value
	 */
	public void SetValue(float val) {
		this.val = val;
		// Rate per second so the count takes Timer seconds; e.g. 1000 with Timer 2 gives 500 a
		// second.
		interpolation = val/Timer;
		counter = 0;
	}
	
	/* SetNextValue
	 * Adds another value to the current one and continues animate an displaying.
	 */
	public void SetNextValue(float val) {
		this.val += val;
		// The rate comes from the added amount only, so the remaining count takes about Timer
		// seconds again.
		interpolation = val/Timer;
	}
	
	/* SetValue
	 * The initial counter value can be set by the caller.
	 */
	public void SetValue(float fromVal, float toVal) {
		val = toVal;
		interpolation = (toVal-fromVal)/Timer;
		if (text == null) {
			text = GetComponent<GUI3DText>();
		}
		// Shows the old counter before it is set to fromVal; the correct value appears on the next
		// Update.
		text.Text = StringUtil.FormatNumbers((int)counter);
		counter = fromVal;
	}
	
	/* Update
	 * Unity's default Update event
	 * Updates according to time the counter value and its text.
	 */
	void Update() {
		counter += interpolation * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
		// A zero or negative target stops on the first Update.
		if (counter >= val) {
			counter = val;
			if (OnFinalValueReachedEvent != null) {
				OnFinalValueReachedEvent(this);
			}
			enabled = false;
		}
		if (lastCounter != counter) {
			text.Text = StringUtil.FormatNumbers((int)counter);
			lastCounter = counter;
		}
	}
}

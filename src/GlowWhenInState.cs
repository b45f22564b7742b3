/*
 * Pulses the shared materials of the attached GUI3DButton between white and GlowColor while the
 * transition manager's state is one of GlowStates. OnEnable subscribes to state changes and checks
 * the current state at once. CheckForGlow sets the glowing flag, and Update then lerps the color
 * over Timer seconds, swapping source and target at the end of each period. Moving the pad stick,
 * or leaving GlowStates, sets the button back to white and clears glowing.
 */
using UnityEngine;

public class GlowWhenInState : MonoBehaviour
{
	public Color GlowColor = Color.red;
	public float Timer = 2;
	public string[] GlowStates;
	
	private GUI3DButton button;
	private GUI3DTransitionManager manager;	
	
	private bool glowing;
	
	private Color sourceColor;
	private Color destColor;
	
	private float currentTimer;
	
	private void OnEnable()
	{
		if (this.button == null)
			this.button = GetComponent<GUI3DButton>();
		
		if (this.manager == null)
			this.manager = MonoBehaviorSingleton<GUI3DManager>.Instance.GetComponent<GUI3DTransitionManager>();

		if (this.manager != null)
			this.manager.OnChangeState += OnChangeState;
		
		// Each enable restarts the pulse from white toward GlowColor.
		this.sourceColor = Color.white;
		this.destColor = GlowColor;
		
		this.currentTimer = 0;
		
		CheckForGlow(this.manager.CurrentState);
	}
	
	private void OnDisable()
	{
		if (this.manager != null)
			this.manager.OnChangeState -= OnChangeState;
	}
	
	
	private void Update()
	{
		if (this.glowing && !MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick())
		{
			this.currentTimer += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
			
			if (this.currentTimer >= this.Timer)
			{
				this.currentTimer = 0;

				// At the end of each period this object's own material takes the end color, and
				// then the direction flips; with Timer 2 the button goes from white to GlowColor
				// over 2 s, then back.
				if (this.renderer && this.renderer.sharedMaterial)
					this.renderer.sharedMaterial.color = this.destColor;

				if (this.sourceColor == Color.white)
				{
					this.sourceColor = GlowColor;
					this.destColor = Color.white;
				}
				else
				{
					this.sourceColor = Color.white;
					this.destColor = GlowColor;
				}
			}
			else
			{
				SetButtonColor(Color.Lerp(this.sourceColor, this.destColor, this.currentTimer / this.Timer));
			}
		}
		else if (this.glowing)
		{
			SetButtonColor(Color.white);
			this.glowing = false;
		}
	}

	private void CheckForGlow(string state)
	{
		this.glowing = false;
		
		foreach (string glowState in this.GlowStates)
		{
			if (glowState == state)
			{
				this.glowing = true;
				break;
			}
		}
		
		if (!this.glowing)
			SetButtonColor(Color.white);
		else
		{
			// A Timer of zero means a steady glow: the color is set once and glowing is cleared,
			// so Update does not animate it.
			if (this.Timer == 0)
			{
				SetButtonColor(GlowColor);
				this.glowing = false;
			}
		}
	}
	
	#region events
	
	private void OnChangeState(string obj)
	{
		CheckForGlow(obj);
	}
	
	#endregion
	
	#region utils
	
	
	/// <summary>
	/// Writes to sharedMaterials, so every object using these materials changes color too.
	/// </summary>
	private void SetButtonColor(Color color)
	{
		if (this.button != null && this.button.renderer != null)
		{
			Material[] mats = this.button.renderer.sharedMaterials;

			if (mats != null)
				foreach (Material mat in mats)
					if (mat != null)
						mat.color = color;
		}
	}
	
	#endregion
}

/*
 * Pulses its transform's x and y scale back and forth between 0.75 and 1.10 at 1.5 units per
 * second of GUI3DManager delta time.
 */
using UnityEngine;

public class MissionTagIconAnimation : MonoBehaviour {
	private const float ANIMATION_SPEED = 1.5f;
	private const float MIN_SCALE = 0.75f;
	private const float MAX_SCALE = 1.10f;
	
	private Transform trans;
	
	private float scale = 1f;
	private float scaleDirection = 1f;
	
	public void Awake () {
		this.trans = this.transform;
	}
	
	public void Update () {
		this.scale += this.scaleDirection * ANIMATION_SPEED * GUI3DManager.Instance.DeltaTime;
		
		// Overshoot is clamped to the limit as the direction flips, so each sweep of 0.35 takes
		// about 0.23 s and a full pulse about 0.47 s.
		if (this.scaleDirection == 1f && this.scale > MAX_SCALE) {
			this.scale = MAX_SCALE;
			this.scaleDirection = -1f;
		} else if (this.scaleDirection == -1f && this.scale < MIN_SCALE) {
			this.scale = MIN_SCALE;
			this.scaleDirection = 1f;
		}
		
		this.trans.localScale = new Vector3(this.scale, this.scale, 1f);
	}
}

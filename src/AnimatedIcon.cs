/*
 * Cycles a GUI3DObject through the Skins array at FPS frames per second. Each enable restarts it
 * at frame 0, and after the last skin it wraps back to 0.
 */
using UnityEngine;

public class AnimatedIcon : MonoBehaviour
{
	public  float FPS = 1;
	public	GUI3DSkinType[] Skins;
	
	private float timerFPS;
	private float timer;
	private int currentFrame;
	private GUI3DObject guiObject;
	

	void Awake()
	{
		// Sets the frame length in seconds, so FPS 4 gives 0.25. Both timers start full.
		timerFPS = timer = 1 / FPS;
	}
	
	void OnEnable()
	{
		if (guiObject == null)
			guiObject = GetComponent<GUI3DObject>();
		currentFrame = 0;
		
		if (Skins != null && guiObject != null && Skins.Length > 0)
			guiObject.RefreshMaterial(Skins[currentFrame]);
	}
	
	void Update()
	{
		if (Skins != null && guiObject != null && Skins.Length > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				timer = timerFPS;
				currentFrame ++;
				if (currentFrame >= Skins.Length)
					currentFrame = 0;
				
				guiObject.RefreshMaterial(Skins[currentFrame]);
			}
		}
	}
}

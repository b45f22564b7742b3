/*
 * Spins a ring of terrain segments around the X axis and tints the scene by menu state. Segments
 * sit angleBetweenSegments apart behind a running angle. Each time the angle passes two spacings,
 * it drops back one spacing and the front segment moves to the back, so the ring looks endless.
 * UpdateTint eases a brightness value toward a target and derives the camera, scene and credits
 * colors from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoopTerrain : MonoBehaviour
{
	public Transform[] segments;
	public float angleBetweenSegments = 22.2f;
	public float rotationSpeed = 22;
	
	private List<Transform> segmentsLoop = new List<Transform>();
	
	private float angle;

	public float blackBrightness = 0.2f;
	public float tintSpeed = 1;

	public List<Material> sceneMaterialsToTint;
	public List<Material> creditsFGMaterials;

	private float brightness = 1;

	public Camera cameraToTint = null;
	private Color32 startingCameraColor;

	public void Awake()
	{
		for(int i = 0; i < segments.Length; i++)
		{
			this.segmentsLoop.Add(segments[i]);
		}
		
		this.angle = this.angleBetweenSegments;

		if (cameraToTint)
			startingCameraColor = cameraToTint.backgroundColor;

		UpdateRotation();

		UpdateTint();
	}

	public void Update()
	{
		UpdateRotation();

		UpdateTint();
	}
	
	private void UpdateRotation()
	{
		this.angle += this.rotationSpeed * Time.deltaTime;
		
		for (int i = 0; i < this.segmentsLoop.Count; i++)
		{
			// Segment i lags the angle by i spacings; with spacing 22.2 and angle 30, segment 0
			// sits at 30 and segment 1 at 7.8 degrees.
			this.segmentsLoop[i].localRotation = Quaternion.Euler(angle-this.angleBetweenSegments*i, 0, 0);
		}
		
		if (this.angle > this.angleBetweenSegments * 2)
		{
			// With spacing 22.2, an angle of 44.5 drops to 22.3; if a long frame leaves it above
			// 44.4, it restarts at 0.
			this.angle -= this.angleBetweenSegments;
			
			if (this.angle > this.angleBetweenSegments*2)
				this.angle = 0;
			
			Transform first = this.segmentsLoop[0];
			this.segmentsLoop.RemoveAt(0);
			this.segmentsLoop.Add(first);
		}
	}

	private void UpdateTint()
	{
		// The scene dims toward blackBrightness when a popup is open or the current state differs
		// from the main menu level's name, and otherwise returns to full brightness.
		bool canHighlight = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState != Loader.GetMainMenuLevelName() || GUI3DPopupManager.Instance.CurrentPopup != null;
		bool inCredits = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == "Credits";
		
		if (inCredits)
		{
			brightness = Mathf.MoveTowards(brightness,0,tintSpeed*Time.deltaTime);

			// In the credits, brightness heads to 0, so the camera background and the scene tint
			// fade to black while the credits foreground add color rises to white.
			Color cameraColor = Color32.Lerp(Color.white * 0,startingCameraColor,brightness);

			Color sceneColor = Color.white * brightness;
			Color fgColor = Color.white * (1-brightness);

			MonoBehaviorSingleton<MainMenuPlayer>.Instance.HideParticles();
			
			for (int i = 0; i < sceneMaterialsToTint.Count; i++)
			{
				sceneMaterialsToTint[i].SetColor("_TintColor",sceneColor);
			}
			
			for (int i = 0; i < creditsFGMaterials.Count; i++)
			{
				if (creditsFGMaterials[i].HasProperty("_AddColor")) 
					creditsFGMaterials[i].SetColor("_AddColor",fgColor);
			}

			if (cameraToTint)
				cameraToTint.backgroundColor = cameraColor;
		}
		else
		{
			MonoBehaviorSingleton<MainMenuPlayer>.Instance.ShowParticles();
			

			if (canHighlight)
			{
				brightness = Mathf.MoveTowards(brightness,blackBrightness,tintSpeed*Time.deltaTime);
			}
			else
			{
				brightness = Mathf.MoveTowards(brightness,1,tintSpeed*Time.deltaTime);
			}
			
			Color cameraColor = Color32.Lerp(Color.white * blackBrightness,startingCameraColor,brightness);
			Color colorBrightness = Color.white * brightness;
			Color colorBlack = Color.black;
			
			for (int i = 0; i < creditsFGMaterials.Count; i++)
			{
				if (creditsFGMaterials[i].HasProperty("_AddColor")) creditsFGMaterials[i].SetColor("_AddColor",colorBlack);
			}
			
			for (int i = 0; i < sceneMaterialsToTint.Count; i++)
			{
				sceneMaterialsToTint[i].SetColor("_TintColor",colorBrightness);
			}

			if (cameraToTint)
				cameraToTint.backgroundColor = cameraColor;
		}
	}
}

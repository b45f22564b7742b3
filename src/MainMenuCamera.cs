/*
 * Gives the main menu camera a slow random drift around the pose saved in Start. Every 27 frames a
 * new random unit direction is picked, and position and rotation ease toward it. The field of view
 * narrows to 56 while MainMenuGrimmy is ready to strike. This camera and grimmyCamera use Forward
 * or VertexLit rendering according to shading quality.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour 
{
	public Camera grimmyCamera = null;
	public float noiseMagnitude = 2.0f;
	
	private Vector3 posVel = Vector3.zero;
	private Vector3 rotVel = Vector3.zero;
	private Vector3 nextRandom = Vector3.zero;
	private Vector3 rotNoise = Vector3.zero;
	private Vector3 posDisplacement = Vector3.zero;
	
	private Vector3 originalPosition = Vector3.zero;
	private Vector3 originalRotation = Vector3.zero;
	private float fovVelocity = 0;
	private int frameCounter = 0;
	
	public void Start()
	{
		originalPosition = this.transform.position;
		originalRotation = this.transform.rotation.eulerAngles;
	}
	
	private void Update()
	{
		// Does nothing when this object has no Camera component.
		if (this.camera)
		{
			frameCounter = (frameCounter > 25) ? 0 : frameCounter + 1;
			
			if (frameCounter == 0)
			{
				nextRandom = Random.onUnitSphere;
			}

			bool isReady = MonoBehaviorSingleton<MainMenuGrimmy>.Instance.readyToStrike;
			
			camera.fieldOfView = MathUtils.SmoothDamp(camera.fieldOfView,isReady ? 56 : 60, ref fovVelocity, 0.05f);
	
			// smoothly interpolate to the target random position and rotation
			Vector3 noise = nextRandom * noiseMagnitude;
			// Position takes a quarter of the noise, up to 0.5 units with noiseMagnitude 2, while
			// rotation below takes the full 2 degrees per axis.
			posDisplacement = Vector3.SmoothDamp(posDisplacement, noise * .25f, ref posVel, 0.5f);
			this.transform.position = this.originalPosition + posDisplacement;

			rotNoise = Vector3.SmoothDamp(rotNoise, (noise) * 1.0f, ref rotVel, 0.5f);
			this.transform.rotation = Quaternion.Euler ( originalRotation + rotNoise );
			
			if (QualityManager.HasHighQualityShading())
			{
				camera.renderingPath = RenderingPath.Forward;
				
				if (grimmyCamera)
					grimmyCamera.renderingPath = RenderingPath.Forward;
			}
			else
			{
				camera.renderingPath = RenderingPath.VertexLit;
				
				if (grimmyCamera)
					grimmyCamera.renderingPath = RenderingPath.VertexLit;
			}
		}
	}
}

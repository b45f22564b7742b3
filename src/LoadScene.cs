/*
 * Splash scene that asks an Android quality plugin for the GPU type and then loads the next scene.
 * The splash timer starts only after LoadGPU has marked the extensions loaded, and Update calls
 * LoadGPU itself after the timeout. The scene then loads after splashTime, behind a short fade
 * when fadeOut is set.
 */
using UnityEngine;
using System;

public class LoadScene : MonoBehaviour
{
	public static float QUALITY_PLUGIN_TIMEOUT = 10f;

    public string sceneToLoad = "Startup";

    public float splashTime = 2f;
    public bool showSplash = false;


    public bool fadeOut = false;

    private bool isFadingOut = false;
    private float timeCounter = 0f;
	private bool loadedExtensions = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
		//load extensions
		CheckExtensions();
    }
	
	public void CheckExtensions () 
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.telvenianorth.qualityplugin.QualityPluginActivity");
		pluginClass.CallStatic("Initialize");
		Debug.Log("QualityPlugin called.");
	}
	
	public void LoadGPU(string gpuString)
	{
		GPU gpu = GPU.NONE;
		// Only a string equal to the one recognised enum name selects that GPU. Any other string,
		// such as the timeout message, gives GPU.NONE.
		if (gpuString.Equals(GPU.TEGRA4.ToString())) 
		{
			gpu = GPU.TEGRA4;
		}
		QualityManager.SetGPU(gpu);
		
		loadedExtensions = true;
	}
  
    public void Update()
    {
		if(!loadedExtensions)
		{
			timeCounter += Time.deltaTime;
			if( timeCounter > QUALITY_PLUGIN_TIMEOUT )
			{
				LoadGPU("Plugin timeout!");
				// Resetting the counter lets the same field time the splash from zero.
				timeCounter = 0f;
			}			
		}
        if (showSplash && !isFadingOut && loadedExtensions)
        {
            timeCounter += Time.deltaTime;
            if (timeCounter > splashTime)
            {
                if (fadeOut)
                {
                    isFadingOut = true;
                    CameraFade.Instance.FadeOut(0.2f, OnFadeOut);
                }
                else
                {
                    Application.LoadLevel(sceneToLoad);
                }
            }
        }

    }

    private void OnFadeOut()
    {
        Application.LoadLevel(sceneToLoad);
        CameraFade.Instance.FadeIn(0.2f);
    }
}

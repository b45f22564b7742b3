using UnityEngine;

/// <summary>
/// The fog of the scene's shaders. fogNear and fogFar are the usual settings; SetFogFar puts other
/// distances on the fog materials for a while (a blizzard, the introduction) and ResetFogSettings
/// puts the usual ones back.
/// </summary>
public class FogShaderManager : MonoBehaviorSingleton<FogShaderManager>
{
	public float fogNear = 100f;
	public float fogFar = 400f;
	public Material[] fogMaterials = new Material[0];

	protected override void Initialize()
	{
		ResetFogSettings();
	}

	public void ResetFogSettings()
	{
		SetFogFar(fogFar, fogNear);
	}

	public void SetFogFar(float fogFar, float fogNear)
	{
		for (int i = 0; i < fogMaterials.Length; i++)
		{
			fogMaterials[i].SetFloat("_FogNear", fogNear);
			fogMaterials[i].SetFloat("_FogFar", fogFar);
		}
	}
}

using UnityEngine;

/// <summary>
/// What the game may draw: the quality level chosen in the settings (ConfigParams) and the GPU
/// that LoadScene learns from the quality plugin.
/// </summary>
public class QualityManager
{
	private static GPU gpu = GPU.NONE;

	public static void SetGPU(GPU gpu)
	{
		QualityManager.gpu = gpu;
	}

	public static bool IsTegra4()
	{
		return gpu == GPU.TEGRA4;
	}

	public static Quality GetQuality()
	{
		return (Quality)ConfigParams.Instance.GetQualitySettings();
	}

	public static bool IsAtLeastQuality(Quality quality)
	{
		return GetQuality() >= quality;
	}

	public static bool HasHighQualityShading()
	{
		return IsAtLeastQuality(Quality.HIGH);
	}

	public static bool HasWeatherParticles()
	{
		return IsAtLeastQuality(Quality.STANDARD);
	}

	public static bool HasHDIcons()
	{
		return IsAtLeastQuality(Quality.HIGH);
	}

	/// <summary>
	/// The Kindle and the Shield are Android devices; the players here are desktop ones.
	/// </summary>
	public static bool IsKINDLE()
	{
		return Application.platform == RuntimePlatform.Android && SystemInfo.deviceModel.StartsWith("Amazon");
	}

	public static bool IsNvidiaShield()
	{
		return Application.platform == RuntimePlatform.Android && SystemInfo.deviceModel.Contains("SHIELD");
	}
}

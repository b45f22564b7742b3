using UnityEngine;

/// <summary>
/// Base of the weathers that WeatherManager runs one at a time. StartWeather draws how long this
/// one lasts; duration then counts down to 0 in UpdateWeather, and the weather is Running while it
/// is started and time is left. StopWeather ends it once (later calls do nothing until the next
/// start). Subclasses do their part in OnStartWeather, OnUpdateWeather and OnStopWeather.
/// </summary>
public class Weather : MonoBehaviour
{
	public WeatherType weatherType;

	/// <summary>
	/// Key of the banner text in the "Hud" localization table.
	/// </summary>
	public string weatherStartDescription = string.Empty;

	public float minDuration = 20f;
	public float maxDuration = 30f;

	/// <summary>
	/// A cosmetic weather only looks the part: no strikes, no meteors, no banner.
	/// </summary>
	public bool cosmetic;

	/// <summary>
	/// The avatar's revive count at the start and at the stop; the subclasses compare them.
	/// </summary>
	[HideInInspector]
	public int startResurectNo;
	[HideInInspector]
	public int stopResurectNo;

	protected int level;
	protected float duration;
	protected float totalDuration;

	private bool started;

	public bool Cosmetic
	{
		get { return cosmetic; }
	}

	public int Level
	{
		get { return level; }
	}

	public bool Running
	{
		get { return started && duration > 0f; }
	}

	public virtual bool CanBeStarted()
	{
		return true;
	}

	public virtual void Reset()
	{
	}

	public void StartWeather(WeatherManager manager, int level)
	{
		this.level = level;
		totalDuration = Random.Range(minDuration, maxDuration);
		duration = totalDuration;
		started = true;
		OnStartWeather();
	}

	public void UpdateWeather()
	{
		if (!started)
		{
			return;
		}
		duration = Mathf.Max(0f, duration - Time.deltaTime);
		OnUpdateWeather();
	}

	public void StopWeather()
	{
		if (!started)
		{
			return;
		}
		started = false;
		duration = 0f;
		OnStopWeather();
	}

	protected virtual void OnStartWeather()
	{
	}

	protected virtual void OnUpdateWeather()
	{
	}

	protected virtual void OnStopWeather()
	{
	}
}

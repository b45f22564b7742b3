using System;
using UnityEngine;

/// <summary>
/// The player's settings and counters, kept in PlayerPrefs: LoadSettings reads them and
/// SaveSettings writes them, so they survive a restart. One shared instance, ConfigParams.Instance.
/// </summary>
public class ConfigParams
{
	/// <summary>
	/// The quality chosen in the settings; same steps as the global Quality.
	/// </summary>
	public enum Quality
	{
		LOW = 10, STANDARD = 20, HIGH = 30, ULTRA = 40
	}

	private static ConfigParams instance;

	private bool gore = true;

	private Quality quality = Quality.STANDARD;

	private string localeName = "en";

	private int playsCount;

	private int deathsCount;

	private int sessions;

	private bool rateQuestionAsked;

	private bool askForRate = true;

	private DateTime installDate = DateTime.Now;

	/// <summary>
	/// A session is counted once per run of the program, on the first LoadSettings.
	/// </summary>
	private bool sessionCounted;

	public static ConfigParams Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ConfigParams();
			}
			return instance;
		}
	}

	public bool useCloud { get; set; } = true;

	public bool useGameCenter { get; set; } = true;

	/// <summary>
	/// The music and effects volumes of the settings boxes (1 on, 0 off), which SoundManager plays at.
	/// </summary>
	public int musicVolume { get; set; } = 1;

	public int fxVolume { get; set; } = 1;

	public string locale
	{
		get { return this.localeName; }
	}

	public int PlaysCount
	{
		get { return this.playsCount; }
	}

	public int sessionsCount
	{
		get { return this.sessions; }
	}

	public bool rateAsked
	{
		get { return this.rateQuestionAsked; }
	}

	/// <summary>
	/// False once the game was rated or the player asked never to be asked again.
	/// </summary>
	public bool AskForRate
	{
		get { return this.askForRate; }
	}

	public DateTime installDateTime
	{
		get { return this.installDate; }
	}

	/// <summary>
	/// The first load also stores the install date (when none is stored yet) and counts the session.
	/// </summary>
	public void LoadSettings()
	{
		this.gore = PlayerPrefsWrapper.GetInt("Gore", 1) == 1;
		this.quality = (Quality)PlayerPrefsWrapper.GetInt("Quality", (int)Quality.STANDARD);
		this.localeName = PlayerPrefsWrapper.GetString("Locale", "en");
		this.playsCount = PlayerPrefsWrapper.GetInt("PlaysCount", 0);
		this.deathsCount = PlayerPrefsWrapper.GetInt("DeathsCount", 0);
		this.sessions = PlayerPrefsWrapper.GetInt("SessionsCount", 0);
		this.rateQuestionAsked = PlayerPrefsWrapper.GetInt("RateAsked", 0) == 1;
		this.askForRate = PlayerPrefsWrapper.GetInt("AskForRate", 1) == 1;
		this.useCloud = PlayerPrefsWrapper.GetInt("UseCloud", 1) == 1;
		this.useGameCenter = PlayerPrefsWrapper.GetInt("UseGameCenter", 1) == 1;
		this.musicVolume = PlayerPrefsWrapper.GetInt("MusicVolume", 1);
		this.fxVolume = PlayerPrefsWrapper.GetInt("FxVolume", 1);
		string install = PlayerPrefsWrapper.GetString("InstallDateTime", string.Empty);
		this.installDate = install != string.Empty ? new DateTime(long.Parse(install)) : DateTime.Now;
		if (!this.sessionCounted)
		{
			this.sessionCounted = true;
			this.sessions++;
			this.SaveSettings();
		}
	}

	public void SaveSettings()
	{
		PlayerPrefsWrapper.SetInt("Gore", this.gore ? 1 : 0);
		PlayerPrefsWrapper.SetInt("Quality", (int)this.quality);
		PlayerPrefsWrapper.SetString("Locale", this.localeName);
		PlayerPrefsWrapper.SetInt("PlaysCount", this.playsCount);
		PlayerPrefsWrapper.SetInt("DeathsCount", this.deathsCount);
		PlayerPrefsWrapper.SetInt("SessionsCount", this.sessions);
		PlayerPrefsWrapper.SetInt("RateAsked", this.rateQuestionAsked ? 1 : 0);
		PlayerPrefsWrapper.SetInt("AskForRate", this.askForRate ? 1 : 0);
		PlayerPrefsWrapper.SetInt("UseCloud", this.useCloud ? 1 : 0);
		PlayerPrefsWrapper.SetInt("UseGameCenter", this.useGameCenter ? 1 : 0);
		PlayerPrefsWrapper.SetInt("MusicVolume", this.musicVolume);
		PlayerPrefsWrapper.SetInt("FxVolume", this.fxVolume);
		PlayerPrefsWrapper.SetString("InstallDateTime", this.installDate.Ticks.ToString());
		PlayerPrefsWrapper.Save();
	}

	public bool UseGore()
	{
		return this.gore;
	}

	public void SetGore(bool useGore)
	{
		this.gore = useGore;
	}

	public Quality GetQualitySettings()
	{
		return this.quality;
	}

	public void SetQualitySettings(Quality newQuality)
	{
		this.quality = newQuality;
	}

	public void IncrementPlaysCount()
	{
		this.playsCount++;
		this.SaveSettings();
	}

	public void IncrementDeathsCount()
	{
		this.deathsCount++;
		this.SaveSettings();
	}

	public void RateQuestionAsked()
	{
		this.rateQuestionAsked = true;
		this.SaveSettings();
	}

	public void RateGame()
	{
		this.rateQuestionAsked = true;
		this.askForRate = false;
		this.SaveSettings();
	}

	public void NeverAskForRate()
	{
		this.askForRate = false;
		this.SaveSettings();
	}

	/// <summary>
	/// Progress kept in the settings starts over: with no plays counted the next run is a first
	/// play again, which starts the tutorial.
	/// </summary>
	public void ResetProgress()
	{
		this.playsCount = 0;
		this.deathsCount = 0;
		this.SaveSettings();
	}
}

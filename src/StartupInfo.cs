using System;
using LitJson;

/// <summary>
/// The daily settings the backend sends at startup, built from its JSON text:
/// {"priceMultiplier":1.0, "multiplayerQueryIntervalInMinutes":10, "maxMultiplayerMatchesPerDay":5,
///  "multiplayerMatchCostInGems":1, "lbQueryIntervalInMinutes":5, "interstitialsEnabled":true,
///  "timeLeftToResetLeaderboards":86400, "nextMobDate":1400000000, "playerGameData":"...",
///  "dailyOffer":{...DailyOfferInfo...}, "mobCurrent":{...FredMobData fields...}}
/// Times are in seconds, dates in Unix seconds (UTC). A missing key leaves the value that means
/// "not sent": -1 for priceMultiplier, 0 or false for the others, TimeSpan.MinValue,
/// DateTime.MinValue and null. json gives the text back with the current nextMobDate and
/// mobCurrent written in, for StartupInfoManager to cache.
/// </summary>
public class StartupInfo
{
	private JsonData data;

	public float priceMultiplier { get; private set; }
	public int multiplayerQueryIntervalInMinutes { get; private set; }
	public int maxMultiplayerMatchesPerDay { get; private set; }
	public int multiplayerMatchCostInGems { get; private set; }
	public int lbQueryIntervalInMinutes { get; private set; }
	public bool interstitialsEnabled { get; private set; }
	public TimeSpan timeLeftToResetLeaderboards { get; private set; }
	public DateTime nextMobDate { get; set; }
	public string playerGameData { get; private set; }
	public DailyOfferInfo dailyOffer { get; private set; }
	public FredMobData mobCurrent { get; set; }

	public StartupInfo(string info)
	{
		data = JsonMapper.ToObject(info);

		priceMultiplier = (float)Number("priceMultiplier", -1.0);
		multiplayerQueryIntervalInMinutes = (int)Number("multiplayerQueryIntervalInMinutes", 0.0);
		maxMultiplayerMatchesPerDay = (int)Number("maxMultiplayerMatchesPerDay", 0.0);
		multiplayerMatchCostInGems = (int)Number("multiplayerMatchCostInGems", 0.0);
		lbQueryIntervalInMinutes = (int)Number("lbQueryIntervalInMinutes", 0.0);
		interstitialsEnabled = Field(data, "interstitialsEnabled") != null && (bool)data["interstitialsEnabled"];

		timeLeftToResetLeaderboards = TimeSpan.MinValue;
		if (Field(data, "timeLeftToResetLeaderboards") != null)
		{
			timeLeftToResetLeaderboards = TimeSpan.FromSeconds(Number("timeLeftToResetLeaderboards", 0.0));
		}

		nextMobDate = DateTime.MinValue;
		if (Field(data, "nextMobDate") != null)
		{
			nextMobDate = DateUtil.ConvertToDateTime(Number("nextMobDate", 0.0));
		}

		if (Field(data, "playerGameData") != null)
		{
			playerGameData = (string)data["playerGameData"];
		}

		if (Field(data, "dailyOffer") != null)
		{
			dailyOffer = new DailyOfferInfo(data["dailyOffer"].ToJson());
		}

		if (Field(data, "mobCurrent") != null)
		{
			mobCurrent = JsonMapper.ToObject<FredMobData>(data["mobCurrent"].ToJson());
		}
	}

	public string json
	{
		get
		{
			if (nextMobDate == DateTime.MinValue)
			{
				data["nextMobDate"] = null;
			}
			else
			{
				data["nextMobDate"] = (nextMobDate - DateUtil.ConvertToDateTime(0)).TotalSeconds;
			}
			data["mobCurrent"] = MobToJson(mobCurrent);
			return data.ToJson();
		}
	}

	/// <summary>
	/// Marks the current mob as reached (progress = objective), here and in the given cached JSON
	/// text; returns the new text, or null when there is no cached text.
	/// </summary>
	public string CompleteCurrentMobAndUpdateJson(string json)
	{
		if (mobCurrent == null)
		{
			return null;
		}
		return UpdateCurrentMobProgressAndUpdateJson(mobCurrent.QualifObjective, json);
	}

	/// <summary>
	/// Sets the current mob's progress to amount, here and in the given cached JSON text; returns
	/// the new text, or null when there is no cached text.
	/// </summary>
	public string UpdateCurrentMobProgressAndUpdateJson(int amount, string json)
	{
		if (mobCurrent != null)
		{
			mobCurrent.QualifCurrent = amount;
		}
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		JsonData cached = JsonMapper.ToObject(json);
		JsonData mob = Field(cached, "mobCurrent");
		if (mob != null)
		{
			mob["QualifCurrent"] = amount;
		}
		return cached.ToJson();
	}

	private double Number(string key, double missing)
	{
		JsonData value = Field(data, key);
		if (value == null)
		{
			return missing;
		}
		return DailyOfferInfo.Number(value);
	}

	private static JsonData Field(JsonData obj, string key)
	{
		if (!obj.ContainsKey(key))
		{
			return null;
		}
		return obj[key];
	}

	private static JsonData MobToJson(FredMobData mob)
	{
		if (mob == null)
		{
			return null;
		}
		JsonData m = new JsonData();
		m["ChallengeId"] = mob.ChallengeId;
		m["DefTitle"] = mob.DefTitle;
		m["DefSubtitle"] = mob.DefSubtitle;
		m["IconGroup"] = mob.IconGroup;
		m["IconId"] = mob.IconId;
		m["QualifCurrent"] = mob.QualifCurrent;
		m["QualifObjective"] = mob.QualifObjective;
		m["StartDate"] = mob.StartDate;
		m["ChallengeDurationInDays"] = mob.ChallengeDurationInDays;
		m["RewardType"] = (int)mob.RewardType;
		m["RewardItemId"] = mob.RewardItemId;
		m["RewardItemCount"] = mob.RewardItemCount;
		return m;
	}
}

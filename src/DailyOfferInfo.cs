using System;
using LitJson;

/// <summary>
/// The daily offer: a discount in percent on one shop item (itemId -1: on every item) until an
/// end time. It is built from the JSON text the backend sends,
/// {"itemId":101,"discount":30,"endTime":1400000000} (endTime in Unix seconds, UTC), and keeps
/// that text in dailyOfferString so SalesManager can store and rebuild it.
/// </summary>
public class DailyOfferInfo
{
	public string dailyOfferString;

	public int itemId;

	public float discount;

	public double endTime;

	public DailyOfferInfo(string jxString)
	{
		this.dailyOfferString = jxString;
		JsonData data = JsonMapper.ToObject(jxString);
		this.itemId = (int)Number(data["itemId"]);
		this.discount = (float)Number(data["discount"]);
		this.endTime = Number(data["endTime"]);
	}

	public bool HasExpired()
	{
		return DateUtil.ConvertToDateTime(this.endTime) <= DateTime.UtcNow;
	}

	/// <summary>
	/// A JSON number (int, long or double) as a double.
	/// </summary>
	public static double Number(JsonData value)
	{
		if (value.IsInt)
		{
			return (int)value;
		}
		if (value.IsLong)
		{
			return (long)value;
		}
		return (double)value;
	}
}

using System;

/// <summary>
/// Date helpers for server times.
/// </summary>
public class DateUtil
{
	/// <summary>
	/// A Unix time in seconds (since 1970-01-01 UTC) as a UTC DateTime.
	/// </summary>
	public static DateTime ConvertToDateTime(double unixTime)
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTime);
	}
}

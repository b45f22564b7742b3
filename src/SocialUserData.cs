/*
 * Keeps a social profile as nine PlayerPrefs strings, each stored under KeyPrefix plus the
 * property's name. The constructor sets every field to an empty value, Load overwrites all nine
 * from storage, and Save writes all nine and then flushes. Birthday is stored as its tick count in
 * decimal text, so it is the only field that is parsed on the way back.
 */
using System;
using UnityEngine;

/// <summary>
/// Profile of the signed-in social user (Facebook, Google+, Play Games, GameCircle). Save keeps it
/// in PlayerPrefs and Load reads it back, so the last known profile is there before any sign-in;
/// fields never saved load as empty strings and DateTime.MinValue.
/// </summary>
public class SocialUserData
{
	/// <summary>
	/// Every key begins with this prefix, as in "SocialUserData.Email"; changing it leaves profiles
	/// already saved unreadable.
	/// </summary>
	private const string KeyPrefix = "SocialUserData.";

	public string Id { get; set; }
	public string Name { get; set; }
	/// <summary>
	/// Username, Birthday, Email, Location and LocationId have private setters, so outside code can
	/// fill them only through Load.
	/// </summary>
	public string Username { get; private set; }
	public string Gender { get; set; }
	public DateTime Birthday { get; private set; }
	public string Email { get; private set; }
	public string Location { get; private set; }
	public string LocationId { get; private set; }
	public string Picture { get; set; }

	public SocialUserData()
	{
		Id = string.Empty;
		Name = string.Empty;
		Username = string.Empty;
		Gender = string.Empty;
		Birthday = DateTime.MinValue;
		Email = string.Empty;
		Location = string.Empty;
		LocationId = string.Empty;
		Picture = string.Empty;
	}

	public void Load()
	{
		Id = PlayerPrefs.GetString(KeyPrefix + "Id", string.Empty);
		Name = PlayerPrefs.GetString(KeyPrefix + "Name", string.Empty);
		Username = PlayerPrefs.GetString(KeyPrefix + "Username", string.Empty);
		Gender = PlayerPrefs.GetString(KeyPrefix + "Gender", string.Empty);
		long ticks;
		// A missing key returns the empty default, which fails TryParse and falls back to
		// DateTime.MinValue; any non-numeric text does the same.
		if (long.TryParse(PlayerPrefs.GetString(KeyPrefix + "Birthday", string.Empty), out ticks))
		{
			Birthday = new DateTime(ticks);
		}
		else
		{
			Birthday = DateTime.MinValue;
		}
		Email = PlayerPrefs.GetString(KeyPrefix + "Email", string.Empty);
		Location = PlayerPrefs.GetString(KeyPrefix + "Location", string.Empty);
		LocationId = PlayerPrefs.GetString(KeyPrefix + "LocationId", string.Empty);
		Picture = PlayerPrefs.GetString(KeyPrefix + "Picture", string.Empty);
	}

	public void Save()
	{
		PlayerPrefs.SetString(KeyPrefix + "Id", Id);
		PlayerPrefs.SetString(KeyPrefix + "Name", Name);
		PlayerPrefs.SetString(KeyPrefix + "Username", Username);
		PlayerPrefs.SetString(KeyPrefix + "Gender", Gender);
		// Ticks come back exactly through long.TryParse in Load; for example, DateTime.MinValue is
		// saved as "0".
		PlayerPrefs.SetString(KeyPrefix + "Birthday", Birthday.Ticks.ToString());
		PlayerPrefs.SetString(KeyPrefix + "Email", Email);
		PlayerPrefs.SetString(KeyPrefix + "Location", Location);
		PlayerPrefs.SetString(KeyPrefix + "LocationId", LocationId);
		PlayerPrefs.SetString(KeyPrefix + "Picture", Picture);
		// Writes the preferences to disk now, instead of when the application quits.
		PlayerPrefs.Save();
	}
}

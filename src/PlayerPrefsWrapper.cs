/*
 * Static wrapper over Unity PlayerPrefs. Most methods pass straight through with the same key and
 * default. Byte arrays are stored as base64 strings produced by StringUtil. Save flushes pending
 * PlayerPrefs writes to disk.
 */
using UnityEngine;

public class PlayerPrefsWrapper
{
	public PlayerPrefsWrapper()
	{
	}
	
	public static void SetString(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
	}
	
	public static void SetInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}
	
	public static void SetFloat(string key, float val)
	{
		PlayerPrefs.SetFloat(key, val);
	}
	
	public static void SetByteArray(string key, byte[] val)
	{
		// Stores the array as text, since PlayerPrefs holds only strings, ints and floats.
		PlayerPrefs.SetString(key, StringUtil.EncodeTo64(val));
	}
	
	public static string GetString(string key, string defValue)
	{
		return PlayerPrefs.GetString(key, defValue);
	}
	
	public static int GetInt(string key, int defValue)
	{
		return PlayerPrefs.GetInt(key, defValue);
	}
	
	/// <summary>
	/// Returns defValue when the key is missing or holds an empty string; otherwise it decodes the
	/// base64 text.
	/// </summary>
	public static byte[] GetByteArray(string key, byte[] defValue)
	{
		string str = PlayerPrefs.GetString(key, string.Empty);
		if (str == string.Empty)
		{
			return defValue;
		}
		return StringUtil.DecodeFrom64ToByteArray(str);
	}
	
	public static float GetFloat(string key, float defValue)
	{
		return PlayerPrefs.GetFloat(key, defValue);
	}
	
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
	
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}

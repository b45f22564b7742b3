// Stand-in for the Prime31 iCloud plugin's iCloudBinding (plain, see README): no iCloud account; the key-value store lives in memory only.
using System.Collections.Generic;

public class iCloudBinding
{
	private static readonly Dictionary<string, string> store = new Dictionary<string, string>();

	public static bool isiCloudAvailable()
	{
		return false;
	}

	public static void synchronize()
	{
	}

	public static void setString(string value, string key)
	{
		store[key] = value;
	}

	public static string stringForKey(string key)
	{
		string value;
		store.TryGetValue(key, out value);
		return value;
	}

	public static void removeObjectForKey(string key)
	{
		store.Remove(key);
	}
}

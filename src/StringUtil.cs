using System;
using System.Globalization;
using System.Text;

/// <summary>
/// String helpers: numbers with thousands separators, Base64 and ASCII.
/// </summary>
public class StringUtil
{
	/// <summary>
	/// Groups thousands with commas, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string FormatNumbers(int number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string EncodeTo64(byte[] bytes)
	{
		return Convert.ToBase64String(bytes);
	}

	public static byte[] DecodeFrom64ToByteArray(string str)
	{
		return Convert.FromBase64String(str);
	}

	public static string ASCIIGetString(byte[] bytes)
	{
		return Encoding.ASCII.GetString(bytes);
	}
}

/// <summary>
/// XOR with a repeating key: each byte (or character) is XORed with the key's character at the
/// same place, the key starting over at its end. Doing it twice gives the data back, so Decrypt is
/// the same as Encrypt.
/// </summary>
public class XOREncryption
{
	public static byte[] Encrypt(byte[] data, string encryptionKey)
	{
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			result[i] = (byte)(data[i] ^ (byte)encryptionKey[i % encryptionKey.Length]);
		}
		return result;
	}

	public static byte[] Decrypt(byte[] data, string encryptionKey)
	{
		return Encrypt(data, encryptionKey);
	}

	/// <summary>
	/// The text form, used to make a key from two others (the game's key and the device's id).
	/// </summary>
	public static string Encrypt(string data, string encryptionKey)
	{
		char[] result = new char[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			result[i] = (char)(data[i] ^ encryptionKey[i % encryptionKey.Length]);
		}
		return new string(result);
	}
}

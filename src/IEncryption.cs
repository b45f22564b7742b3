/// <summary>
/// Internal contract for an MD5 digest and keyed string encryption and decryption.
/// </summary>
internal interface IEncryption
{
	string GetMD5 (string str, string variableValue);
	string EncryptData (string Message, string key);
	string DecryptData (string Message, string key);
}

using System;
using UnityEngine;

/// <summary>
/// Reads the Base64 text of a saved game back into bytes (still encrypted and packed).
/// </summary>
public class GD_DecodeCommand : GD_Command<GameData>
{
	private Action<byte[]> OnSuccess;

	private Action<string> OnError;

	private string base64;

	public GD_DecodeCommand(GameData gd, string base64, Action<byte[]> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
		this.OnError = onError;
		this.base64 = base64;
	}

	protected override void OnExecute(GameData gd)
	{
		byte[] bytes;
		try
		{
			bytes = StringUtil.DecodeFrom64ToByteArray(this.base64);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("[GD_DecodeCommand] Error while decoding..." + ex.ToString());
			if (this.OnError != null)
			{
				this.OnError(ex.Message);
			}
			return;
		}
		if (this.OnSuccess != null)
		{
			this.OnSuccess(bytes);
		}
	}
}

using System;

/// <summary>
/// Writes the packed and encrypted saved game as Base64 text.
/// </summary>
public class GD_EncodeCommand : GD_Command<GameData>
{
	private Action<string> OnSuccess;

	private byte[] encrypted;

	public GD_EncodeCommand(GameData gd, byte[] encrypted, Action<string> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
		this.encrypted = encrypted;
	}

	protected override void OnExecute(GameData gd)
	{
		string base64 = StringUtil.EncodeTo64(this.encrypted);
		if (this.OnSuccess != null)
		{
			this.OnSuccess(base64);
		}
	}
}

/*
 * Turns the JSON text into ASCII bytes and writes them through a GZip stream into memory; the
 * packed bytes go to OnSuccess, and any exception goes to OnError with its message.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

/// <summary>
/// Gzips the JSON text of the saved game (the reverse of GD_UnpackCommand).
/// </summary>
public class GD_PackCommand : GD_Command<GameData>
{
	private Action<byte[]> OnSuccess;

	private Action<string> OnError;

	private string json;

	public GD_PackCommand(GameData gd, string json, Action<byte[]> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
		this.OnError = onError;
		this.json = json;
	}

	protected override void OnExecute(GameData gd)
	{
		byte[] packed;
		try
		{
			// Encoding.ASCII writes '?' for each character outside ASCII.
			byte[] bytes = Encoding.ASCII.GetBytes(this.json);
			MemoryStream stream = new MemoryStream();
			GZipOutputStream gzip = new GZipOutputStream(stream);
			try
			{
				gzip.Write(bytes, 0, bytes.Length);
			}
			finally
			{
				// Closing in finally writes the gzip trailer before ToArray reads the stream; a
				// MemoryStream still gives its bytes once closed.
				gzip.Close();
			}
			packed = stream.ToArray();
		}
		catch (Exception ex)
		{
			Debug.LogWarning("[GD_PackCommand] Error while packing..." + ex.ToString());
			if (this.OnError != null)
			{
				this.OnError(ex.Message);
			}
			return;
		}
		if (this.OnSuccess != null)
		{
			this.OnSuccess(packed);
		}
	}
}

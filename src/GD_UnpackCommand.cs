/*
 * Decompresses a gzip byte array with SharpZipLib, reads the result as ASCII text and passes it to
 * a success callback. Decompression errors go to the error callback and suppress the success path.
 * GameData builds one of these for each of its decode chains, with DecryptLocal or DecryptServer
 * output as input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

public class GD_UnpackCommand : GD_Command<GameData>
{
	private Action<string> OnSuccess;
	
	private Action<string> OnError;
	
	private byte[] packed;

    public GD_UnpackCommand(GameData gd, byte[] packed, Action<string> onSuccess, Action<string> onError) :base(gd)
	{
		this.OnSuccess = onSuccess;
		this.OnError = onError;
		this.packed = packed;
	}
	
	protected override void OnExecute(GameData gd)
	{
		byte[] outBytes = this.Unpack(this.packed);
		if (outBytes != null)
		{
			// The success callback runs only when unpacking produced bytes and the conversion
			// returned a string.
			string output = StringUtil.ASCIIGetString(outBytes);
			if (output != null && this.OnSuccess != null)
			{
				this.OnSuccess(output);
			}
		}
	}
	
	protected byte[] Unpack(byte[] bytes)
	{
		byte[] result;
		try
		{
			// Reads in 2048-byte chunks until Read returns 0, appending only the bytes actually
			// read. A 5000-byte payload takes reads of 2048, 2048, 904 and 0.
			int numBytes = 2048;
			byte[] buffer = new byte[numBytes];
			int val = 0;
			List<byte> list = new List<byte>(numBytes);
			MemoryStream stream = new MemoryStream(bytes);
			GZipInputStream gzip = new GZipInputStream(stream);
			try
			{
				do
				{
					val = gzip.Read(buffer, 0, numBytes);
					for (int i = 0; i < val; i++)
					{
                        list.Add(buffer[i]);
					}
				}
				while (val > 0);
			}
			finally
			{
				gzip.Close();
			}
			result = list.ToArray();
		}
		catch (Exception ex)
		{
            // Any exception, including one from a corrupt stream or a wrong key upstream, is
            // logged and reported. The method then returns null, so OnExecute skips OnSuccess.
            Debug.LogWarning("[GD_UnpackCommand] Error while unpacking..." + ex.ToString());
            if (this.OnError != null)
			{
                this.OnError(ex.Message);
            }
			result = null;
		}
		return result;
	}
}

// Stand-in for the Unity engine's SystemInfo (plain, see README).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		// Like Unity's: a hash of the machine, the same on every run.
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}

		// The machine's name stands for the device model.
		public static string deviceModel
		{
			get { return Environment.MachineName; }
		}
	}
}

// Stand-in helper for the Prime31 managers' events whose argument is the game's own SocialUserData /
// SocialUserFriend type, which this assembly cannot name: takes += / -= and keeps nothing, since the
// events are never raised.
// It also gives the namespace Prime31 that LevelUpBonus.cs imports.
using System;

namespace Prime31
{
	public sealed class PluginEvent
	{
		public static PluginEvent operator +(PluginEvent e, Delegate handler)
		{
			return e;
		}

		public static PluginEvent operator -(PluginEvent e, Delegate handler)
		{
			return e;
		}
	}
}

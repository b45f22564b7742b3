// Stand-in helper for the Prime31 managers' events whose argument is the game's own SocialUserData /
// SocialUserFriend type, which this assembly cannot name: holds the handlers subscribed with += / -=.
// It also gives the namespace Prime31 that LevelUpBonus.cs imports.
using System;

namespace Prime31
{
	public sealed class PluginEvent
	{
		private Delegate handlers;

		public static PluginEvent operator +(PluginEvent e, Delegate handler)
		{
			if (e == null)
				e = new PluginEvent();
			e.handlers = Delegate.Combine(e.handlers, handler);
			return e;
		}

		public static PluginEvent operator -(PluginEvent e, Delegate handler)
		{
			if (e == null)
				e = new PluginEvent();
			e.handlers = Delegate.Remove(e.handlers, handler);
			return e;
		}
	}
}

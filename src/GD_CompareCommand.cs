using System;
using System.Collections;

/// <summary>
/// Tells whether the local saved game and the one from the server hold the same values, so that
/// no merge is needed. The local tree goes through JSON first, so both sides have the same form.
/// </summary>
public class GD_CompareCommand : GD_Command<GameData>
{
	private Action<bool> OnResult;

	private object local;

	private object serverSide;

	public GD_CompareCommand(GameData gd, object local, object serverSide, Action<bool> onResult) : base(gd)
	{
		this.OnResult = onResult;
		this.local = local;
		this.serverSide = serverSide;
	}

	protected override void OnExecute(GameData gd)
	{
		object localAsJson = MiniJSON.jsonDecode(MiniJSON.jsonEncode(this.local));
		bool same = AreEqual(localAsJson, this.serverSide);
		if (this.OnResult != null)
		{
			this.OnResult(same);
		}
	}

	private static bool AreEqual(object a, object b)
	{
		if (a is IDictionary && b is IDictionary)
		{
			IDictionary da = (IDictionary)a;
			IDictionary db = (IDictionary)b;
			if (da.Count != db.Count)
			{
				return false;
			}
			foreach (object key in da.Keys)
			{
				if (!db.Contains(key) || !AreEqual(da[key], db[key]))
				{
					return false;
				}
			}
			return true;
		}
		if (a is IList && b is IList)
		{
			IList la = (IList)a;
			IList lb = (IList)b;
			if (la.Count != lb.Count)
			{
				return false;
			}
			for (int i = 0; i < la.Count; i++)
			{
				if (!AreEqual(la[i], lb[i]))
				{
					return false;
				}
			}
			return true;
		}
		return object.Equals(a, b);
	}
}

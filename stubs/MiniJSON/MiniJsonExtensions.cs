// Stand-in for Prime31's MiniJsonExtensions (the JSON helpers bundled with its plugins), written from its one caller.
using System.Collections;

public static class MiniJsonExtensions
{
	/// <summary>
	/// Decodes a JSON array; null when the text is not a JSON array.
	/// </summary>
	public static ArrayList arrayListFromJson(string json)
	{
		return MiniJSON.jsonDecode(json) as ArrayList;
	}
}

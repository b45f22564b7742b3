// Stand-in for the Unity engine's AndroidJavaClass (plain: no Java here, calls nothing, see README).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

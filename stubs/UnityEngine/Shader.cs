// Stand-in for the Unity engine's Shader (plain: a name only, see README).
namespace UnityEngine
{
	public class Shader : Object
	{
		// Every shader is there: answers a shader with that name.
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}

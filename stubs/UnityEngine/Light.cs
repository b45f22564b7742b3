// Stand-in for the Unity engine's Light (plain: holds its settings, lights nothing, see README).
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public LightRenderMode renderMode { get; set; } = LightRenderMode.Auto;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
	}
}

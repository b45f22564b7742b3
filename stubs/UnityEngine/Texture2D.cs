// Stand-in for the Unity engine's Texture2D (plain: a pixel array, see README).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private Color32[] m_Pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color32[width * height];
		}

		// Rows from the bottom up, as in Unity.
		public Color32[] GetPixels32()
		{
			return (Color32[])m_Pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			m_Pixels = (Color32[])colors.Clone();
		}

		public void SetPixel(int x, int y, Color color)
		{
			m_Pixels[y * width + x] = color;
		}

		// Nothing to upload.
		public void Apply()
		{
		}
	}
}

// Stand-in for the Unity engine's Material (plain: knows which properties were set and holds its
// textures, draws nothing, see README).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly HashSet<string> m_Properties = new HashSet<string>();
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		// A copy with the same shader and property values.
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_Properties = new HashSet<string>(source.m_Properties);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
		}

		public Shader shader { get; set; }

		public Color color
		{
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		// No shader source here: a material has the properties that were set on it.
		public bool HasProperty(string propertyName)
		{
			return m_Properties.Contains(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			m_Properties.Add(propertyName);
		}

		public void SetFloat(string propertyName, float value)
		{
			m_Properties.Add(propertyName);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Properties.Add(propertyName);
			m_Textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			m_Textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			m_Properties.Add(propertyName);
		}
	}
}

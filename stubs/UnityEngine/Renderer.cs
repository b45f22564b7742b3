// Stand-in for the Unity engine's Renderer (plain: holds its materials, draws nothing, see README).
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[0];
		private bool m_OwnMaterial;

		public bool enabled { get; set; } = true;

		// The array is replaced, never changed in place, so copies made by Instantiate do not
		// share it.
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				Material[] materials = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				materials[0] = value;
				m_Materials = materials;
				m_OwnMaterial = false;
			}
		}

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				Material shared = sharedMaterial;
				if (!m_OwnMaterial && shared != null)
				{
					sharedMaterial = new Material(shared);
					m_OwnMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				m_OwnMaterial = true;
			}
		}

		// No mesh size is known: an empty box at the object's position.
		public Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}
}

// Stand-in for the Unity engine's Behaviour (plain, see README): a component that can be enabled;
// for a MonoBehaviour the change sends OnEnable or OnDisable as in Unity.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.UpdateState();
				}
			}
		}
	}
}

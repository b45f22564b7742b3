// Stand-in for the Unity engine's GameObject (plain, see README): components, tag, layer, active
// state with OnEnable/OnDisable, Find, messages, and the tree copy behind Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject, in order of creation.
		internal static readonly List<GameObject> s_All = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		private readonly Transform m_Transform;
		internal bool m_Active = true;
		private string m_Tag = "Untagged";
		internal bool m_KeepOnLoad;
		internal bool m_Destroying;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			s_All.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error for any other
		/// value.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here. Unity throws for a tag that is not defined in its tag
			// manager.
			set { m_Tag = value; }
		}

		public bool activeSelf
		{
			get { return m_Active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = m_Transform.parent;
				return m_Active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value)
			{
				return;
			}
			m_Active = value;
			Refresh();
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Adds what [RequireComponent] asks for first; Awake and OnEnable run at once when active.
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first type a RequireComponent names is added here. Unity adds all of
				// the up to three types it can name.
				if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			// As Unity's serializer does, a script's public lists and arrays start empty, not null.
			if (component is MonoBehaviour)
			{
				foreach (System.Reflection.FieldInfo field in componentType.GetFields())
				{
					if (field.IsStatic || field.IsInitOnly || field.GetValue(component) != null)
					{
						continue;
					}
					if (field.FieldType.IsArray)
					{
						field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
					}
					else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
					{
						field.SetValue(component, Activator.CreateInstance(field.FieldType));
					}
				}
			}
			Attach(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.UpdateState();
			}
			return component;
		}

		internal void Attach(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				MonoBehaviour.s_All.Add(behaviour);
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		// By the class name.
		public Component GetComponent(string type)
		{
			foreach (Component component in m_Components)
			{
				if (component.GetType().Name == type)
				{
					return component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in m_Components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		// This object first, then its children depth first; only active objects.
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Tree())
			{
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in go.m_Components)
				{
					if (component is T)
					{
						found.Add((T)(object)component);
					}
				}
			}
			return found.ToArray();
		}

		// Calls the named method on every MonoBehaviour of this object (not when inactive).
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = Deliver(methodName, value);
			Unreceived(methodName, received, options);
		}

		// This object and all its children.
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in Tree())
			{
				received |= go.Deliver(methodName, parameter);
			}
			Unreceived(methodName, received, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		private bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component component in m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.m_Destroyed)
				{
					received |= behaviour.Send(methodName, value, value != null);
				}
			}
			return received;
		}

		private void Unreceived(string methodName, bool received, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// An active object by name, or by a path from a root ("Root/Child").
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in s_All)
			{
				if (go.name != first || (slash >= 0 && go.m_Transform.parent != null))
				{
					continue;
				}
				Transform found = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here. Unity throws for it instead.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in s_All)
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		// This object and everything below it, depth first.
		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject>();
			AddTree(tree);
			return tree;
		}

		private void AddTree(List<GameObject> tree)
		{
			tree.Add(this);
			foreach (Transform child in m_Transform.m_Children)
			{
				child.gameObject.AddTree(tree);
			}
		}

		internal List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in Tree())
			{
				foreach (Component component in go.m_Components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		// Brings every behaviour below this object in line with its active state
		// (Awake, OnEnable, OnDisable, coroutines stopped when inactive).
		internal void Refresh()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.UpdateState();
			}
		}

		// OnDisable, then OnDestroy, for the whole tree; then it is gone.
		internal override void DestroyNow()
		{
			if (m_Destroyed || m_Destroying)
			{
				return;
			}
			List<GameObject> tree = Tree();
			foreach (GameObject go in tree)
			{
				go.m_Destroying = true;
			}
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.UpdateState();
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.CallOnDestroy();
			}
			m_Transform.Detach();
			foreach (GameObject go in tree)
			{
				foreach (Component component in go.m_Components)
				{
					component.Forget();
				}
				go.m_Destroyed = true;
				s_All.Remove(go);
			}
		}

		// The copy behind Object.Instantiate. The root keeps the original's world place (or takes
		// the given one); Awake and OnEnable run once the whole copy is built.
		internal static void CloneTree(GameObject original, bool place, Vector3 position, Quaternion rotation, Dictionary<Object, Object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(original, null, map, pairs);
			root.name = original.name + "(Clone)";
			root.m_Transform.position = place ? position : original.m_Transform.position;
			root.m_Transform.rotation = place ? rotation : original.m_Transform.rotation;
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				Component.CopyFields(pair.Key, pair.Value, map);
			}
			root.Refresh();
		}

		private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(original.name);
			go.m_Tag = original.m_Tag;
			go.layer = original.layer;
			go.m_Active = original.m_Active;
			map[original] = go;
			map[original.m_Transform] = go.m_Transform;
			go.m_Transform.CopyLocal(original.m_Transform, parent);
			foreach (Component component in original.m_Components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				go.Attach(copy);
				map[component] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(component, copy));
			}
			foreach (Transform child in original.m_Transform.m_Children)
			{
				CopyObject(child.gameObject, go.m_Transform, map, pairs);
			}
			return go;
		}
	}
}

// Stand-in for the Unity engine's Component (plain, see README): a part of a GameObject; the
// lookups and messages go to its GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
		}

		// A component's name is its GameObject's name.
		internal override string GetName()
		{
			return m_GameObject != null ? m_GameObject.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (m_GameObject != null)
			{
				m_GameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.BroadcastMessage(methodName, options);
		}

		// Destroying a component alone (a Transform cannot be).
		internal override void DestroyNow()
		{
			MonoBehaviour behaviour = this as MonoBehaviour;
			// A Transform is passed over silently here. Unity refuses to destroy it and logs an
			// error.
			if (m_Destroyed || this is Transform || (behaviour != null && behaviour.m_Destroying))
			{
				return;
			}
			if (behaviour != null)
			{
				behaviour.m_Destroying = true;
				behaviour.UpdateState();
				behaviour.CallOnDestroy();
			}
			if (m_GameObject != null)
			{
				m_GameObject.m_Components.Remove(this);
			}
			Forget();
		}

		internal virtual void Forget()
		{
			m_Destroyed = true;
		}

		// Instantiate's copy of the fields, like Unity's serialization: the engine's own components
		// keep all their fields; game scripts their public fields of serializable types (the others
		// keep what their constructor gave them). Objects of the copied tree are replaced by their
		// copies; arrays and lists are new; anything else is shared.
		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engine = type.Namespace == "UnityEngine";
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A game script's private fields are skipped here even when marked
					// [SerializeField]. Unity's Instantiate copies those fields.
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && (!field.IsPublic || !Serialized(field.FieldType))))
					{
						continue;
					}
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
			Behaviour behaviour = from as Behaviour;
			if (behaviour != null)
			{
				((Behaviour)to).m_Enabled = behaviour.m_Enabled;
			}
		}

		private static bool Serialized(Type type)
		{
			if (type.IsArray)
			{
				return Serialized(type.GetElementType());
			}
			if (type.IsGenericType)
			{
				return type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			// Any struct counts as serializable here. Unity needs [Serializable] on a custom
			// struct, while primitives, enums and its own structs need nothing.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false));
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object copy;
				return map.TryGetValue(obj, out copy) ? copy : obj;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			// A [Serializable] plain class instance stays shared with the original here. Unity's
			// Instantiate gives the copy its own instance.
			return value;
		}
	}
}

// Stand-in for the Unity engine's Object (plain, see README): names, Unity's null for destroyed
// objects, Destroy at the end of the frame, Instantiate as a deep copy of a GameObject tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name;
		internal bool m_Destroyed;

		// Objects waiting for Destroy, with the Time.time at which they go.
		private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string value)
		{
			m_Name = value;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null);
			bool yNull = ReferenceEquals(y, null);
			if (xNull && yNull)
			{
				return true;
			}
			if (yNull)
			{
				return x.m_Destroyed;
			}
			if (xNull)
			{
				return y.m_Destroyed;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.m_Destroyed;
		}

		// Goes at the end of the current frame.
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null))
			{
				return;
			}
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!ReferenceEquals(obj, null))
			{
				obj.DestroyNow();
			}
		}

		// Kept when Application.LoadLevel clears the scene (the whole root object is kept).
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component component = target as Component;
			if (go == null && component != null)
			{
				go = component.gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.m_KeepOnLoad = true;
			}
		}

		// First component of the type on an active object.
		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.s_All)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component component in go.m_Components)
				{
					if (type.IsInstanceOfType(component))
					{
						found.Add(component);
					}
				}
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		// A GameObject (or a component's GameObject) is copied with its children and components;
		// references inside the copied tree point into the copy. Other objects are copied as they are.
		private static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			if (go == null)
			{
				go = component.gameObject;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject.CloneTree(go, place, position, rotation, map);
			return map[original];
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		// Called by the frame loop after LateUpdate.
		internal static void RunDestroyQueue()
		{
			List<Object> due = new List<Object>();
			for (int i = 0; i < s_DestroyQueue.Count; i++)
			{
				if (s_DestroyQueue[i].Value <= Time.time)
				{
					due.Add(s_DestroyQueue[i].Key);
					s_DestroyQueue.RemoveAt(i);
					i--;
				}
			}
			foreach (Object obj in due)
			{
				obj.DestroyNow();
			}
		}

		internal static void ClearDestroyQueue()
		{
			s_DestroyQueue.Clear();
		}
	}
}

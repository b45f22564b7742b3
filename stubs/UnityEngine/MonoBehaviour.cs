// Stand-in for the Unity engine's MonoBehaviour (plain, see README): the messages (Awake, OnEnable,
// Start, Update, ...) are found by name on any access level and called as Unity does; Invoke,
// InvokeRepeating and coroutines run in the frame loop (Host.Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Every live MonoBehaviour, in order of creation: the order of the frame loop.
		internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();

		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static readonly List<Invocation> s_Invokes = new List<Invocation>();

		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;
		internal bool m_Destroying;
		private bool m_OnDestroyCalled;

		private sealed class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public float repeatRate;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs by scaled time, also while this behaviour is disabled or its object inactive.
		public void Invoke(string methodName, float time)
		{
			s_Invokes.Add(new Invocation { owner = this, methodName = methodName, time = Time.time + time, repeatRate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new Invocation { owner = this, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke()
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		}

		public void CancelInvoke(string methodName)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return s_Invokes.Exists(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
		}

		// Runs at once to its first yield; stops when the object is deactivated or destroyed.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = value != null ? FindMethod(GetType(), methodName, 1) : null;
			object[] args = method != null ? new object[] { value } : null;
			if (method == null)
			{
				method = FindMethod(GetType(), methodName, 0);
			}
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Call(method, args) as IEnumerator;
			return routine == null ? null : Coroutine.Start(this, routine);
		}

		private bool Active()
		{
			return !m_Destroying && !m_GameObject.m_Destroying && m_GameObject.activeInHierarchy;
		}

		// Awake the first time the object is active; OnEnable/OnDisable when "enabled and active"
		// changes; coroutines stop while the object is inactive.
		internal void UpdateState()
		{
			if (m_Destroyed || m_GameObject == null)
			{
				return;
			}
			if (!m_Awoken && Active())
			{
				m_Awoken = true;
				Send("Awake", null, false);
				if (m_Destroyed)
				{
					return;
				}
			}
			bool live = m_Awoken && m_Enabled && Active();
			if (live && !m_Live)
			{
				m_Live = true;
				Send("OnEnable", null, false);
			}
			else if (!live && m_Live)
			{
				m_Live = false;
				Send("OnDisable", null, false);
			}
			if (!Active())
			{
				Coroutine.Stop(this);
			}
		}

		internal void CallOnDestroy()
		{
			if (m_Awoken && !m_OnDestroyCalled && !m_Destroyed)
			{
				m_OnDestroyCalled = true;
				Send("OnDestroy", null, false);
			}
		}

		internal override void Forget()
		{
			base.Forget();
			s_All.Remove(this);
			CancelInvoke();
			Coroutine.Stop(this);
		}

		// Calls the named method, with the value when it takes one; a coroutine it returns is started.
		internal bool Send(string methodName, object value, bool hasValue)
		{
			MethodInfo method = null;
			object[] args = null;
			if (hasValue)
			{
				method = FindMethod(GetType(), methodName, 1);
				if (method != null && (value == null || method.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				{
					args = new object[] { value };
				}
				else
				{
					method = null;
				}
			}
			if (method == null)
			{
				method = FindMethod(GetType(), methodName, 0);
			}
			if (method == null)
			{
				return false;
			}
			IEnumerator routine = Call(method, args) as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(routine);
			}
			return true;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		private object Call(MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(GetType().Name + "." + method.Name + ": " + e.InnerException);
				return null;
			}
		}

		// The most derived instance method of that name and parameter count, public or not.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Methods[type] = methods;
			}
			string key = name + "/" + parameterCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && !method.IsGenericMethodDefinition && method.GetParameters().Length == parameterCount)
					{
						found = method;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		// Frame loop parts, called by Host.Step.
		internal static void RunStarts()
		{
			foreach (MonoBehaviour behaviour in s_All.ToArray())
			{
				if (behaviour.m_Live && !behaviour.m_Started && !behaviour.m_Destroyed)
				{
					behaviour.m_Started = true;
					behaviour.Send("Start", null, false);
				}
			}
		}

		internal static void RunMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in s_All.ToArray())
			{
				if (behaviour.m_Live && behaviour.m_Started && !behaviour.m_Destroyed)
				{
					behaviour.Send(methodName, null, false);
				}
			}
		}

		internal static void RunInvokes()
		{
			foreach (Invocation invocation in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(invocation) || Time.time < invocation.time)
				{
					continue;
				}
				if (invocation.repeatRate >= 0f)
				{
					invocation.time += invocation.repeatRate;
				}
				else
				{
					s_Invokes.Remove(invocation);
				}
				MonoBehaviour owner = invocation.owner;
				MethodInfo method = FindMethod(owner.GetType(), invocation.methodName, 0);
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + invocation.methodName + " couldn't be called.");
				}
				else
				{
					owner.Call(method, null);
				}
			}
		}

		// OnApplicationQuit to every script on an active object.
		internal static void SendToAll(string methodName)
		{
			foreach (MonoBehaviour behaviour in s_All.ToArray())
			{
				if (!behaviour.m_Destroyed && behaviour.m_GameObject.activeInHierarchy)
				{
					behaviour.Send(methodName, null, false);
				}
			}
		}

		internal static void ClearAll()
		{
			s_All.Clear();
			s_Invokes.Clear();
		}
	}
}

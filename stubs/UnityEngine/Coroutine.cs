// Stand-in for the Unity engine's Coroutine (plain, see README): a running coroutine. It may yield
// null (next frame), WaitForSeconds, WaitForEndOfFrame, another IEnumerator or Coroutine (waits for
// it to end), a WWW or an AsyncOperation (waits until isDone).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		private static readonly List<Coroutine> s_Running = new List<Coroutine>();
		private static bool s_InEndOfFrame;

		private readonly MonoBehaviour m_Owner;
		private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		private bool m_Done;
		private int m_ResumeFrame;
		private float m_ResumeTime;
		private bool m_EndOfFrame;
		private object m_WaitFor;

		private Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy || owner.gameObject.m_Destroying)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			s_Running.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		// Stops all the owner's coroutines.
		internal static void Stop(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in s_Running.ToArray())
			{
				if (ReferenceEquals(coroutine.m_Owner, owner))
				{
					coroutine.Finish();
				}
			}
		}

		// Called by Host.Step after Update (endOfFrame false) and after LateUpdate (true).
		internal static void Run(bool endOfFrame)
		{
			s_InEndOfFrame = endOfFrame;
			foreach (Coroutine coroutine in s_Running.ToArray())
			{
				if (!coroutine.m_Done && coroutine.Ready(endOfFrame))
				{
					coroutine.Advance();
				}
			}
			s_InEndOfFrame = false;
		}

		internal static void ClearAll()
		{
			s_Running.Clear();
		}

		private void Advance()
		{
			while (m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError("Coroutine of " + m_Owner.GetType().Name + ": " + e);
					Finish();
					return;
				}
				if (m_Done)
				{
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					continue;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null)
				{
					m_Stack.Push(nested);
					continue;
				}
				Wait(top.Current);
				return;
			}
			Finish();
		}

		private void Finish()
		{
			m_Done = true;
			s_Running.Remove(this);
		}

		private void Wait(object current)
		{
			m_ResumeFrame = Time.frameCount + 1;
			m_ResumeTime = float.MinValue;
			m_EndOfFrame = false;
			m_WaitFor = null;
			WaitForSeconds seconds = current as WaitForSeconds;
			if (seconds != null)
			{
				m_ResumeTime = Time.time + seconds.m_Seconds;
			}
			else if (current is WaitForEndOfFrame)
			{
				m_EndOfFrame = true;
				m_ResumeFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
			}
			else if (current is Coroutine || current is WWW || current is AsyncOperation)
			{
				m_WaitFor = current;
			}
		}

		private bool Ready(bool endOfFrame)
		{
			if (m_EndOfFrame != endOfFrame || Time.frameCount < m_ResumeFrame || Time.time < m_ResumeTime)
			{
				return false;
			}
			Coroutine coroutine = m_WaitFor as Coroutine;
			if (coroutine != null)
			{
				return coroutine.m_Done;
			}
			WWW www = m_WaitFor as WWW;
			if (www != null)
			{
				return www.isDone;
			}
			AsyncOperation operation = m_WaitFor as AsyncOperation;
			if (operation != null)
			{
				return operation.isDone;
			}
			return true;
		}
	}
}

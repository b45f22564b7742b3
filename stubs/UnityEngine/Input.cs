// Stand-in for the Unity engine's Input (plain, see README): fed from outside through Host
// (SetKey, SetMouse); no touches, no acceleration. A press or release shows in GetKeyDown/GetKeyUp
// during the next frame only. Axes and buttons use Unity's default input settings.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static Vector3 s_MousePosition;

		public static bool GetKey(KeyCode key)
		{
			return s_Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_Up.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static Vector3 acceleration
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new System.IndexOutOfRangeException();
		}

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		// "Horizontal": left/right arrows or A/D; "Vertical": up/down arrows or W/S. No smoothing.
		public static float GetAxis(string axisName)
		{
			return GetAxisRaw(axisName);
		}

		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal")
			{
				return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
			}
			if (axisName == "Vertical")
			{
				return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
			}
			return 0f;
		}

		private static float Axis(KeyCode plus, KeyCode altPlus, KeyCode minus, KeyCode altMinus)
		{
			float value = 0f;
			if (GetKey(plus) || GetKey(altPlus))
			{
				value += 1f;
			}
			if (GetKey(minus) || GetKey(altMinus))
			{
				value -= 1f;
			}
			return value;
		}

		// "Fire1": left control, mouse button 0 or joystick button 0.
		public static bool GetButton(string buttonName)
		{
			return buttonName == "Fire1" && (GetKey(KeyCode.LeftControl) || GetKey(KeyCode.Mouse0) || GetKey(KeyCode.JoystickButton0));
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Fire1" && (GetKeyDown(KeyCode.LeftControl) || GetKeyDown(KeyCode.Mouse0) || GetKeyDown(KeyCode.JoystickButton0));
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down && s_Held.Add(key))
			{
				s_Down.Add(key);
			}
			else if (!down && s_Held.Remove(key))
			{
				s_Up.Add(key);
			}
		}

		internal static void SetMouse(Vector3 position, bool buttonDown)
		{
			s_MousePosition = position;
			SetKey(KeyCode.Mouse0, buttonDown);
		}

		// After each frame: the edges are over.
		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
		}

		internal static void Reset()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_MousePosition = Vector3.zero;
		}
	}
}

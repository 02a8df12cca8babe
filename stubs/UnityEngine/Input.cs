// Stand-in for the Unity engine (UnityEngine): Input (keys, axes, mouse, touches), state the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }

		public static bool anyKeyDown
		{
			get { return down.Count > 0; }
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }

		// Mouse buttons share the key sets as "mouse 0", "mouse 1", ... (Unity's own key names).
		public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }

		// Host side: a key held from now on is "down" in the first frame it is held.
		public static void SetKey(string key, bool isHeld)
		{
			if (!isHeld)
				held.Remove(key);
			else if (held.Add(key))
				down.Add(key);
		}

		public static void SetMouseButton(int button, bool isHeld)
		{
			SetKey("mouse " + button, isHeld);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetTouches(params Touch[] newTouches)
		{
			touches = newTouches == null ? new Touch[0] : (Touch[])newTouches.Clone();
		}

		// End of a frame: nothing is "down" any more and touches have not moved since.
		internal static void EndFrame()
		{
			down.Clear();
			for (int i = 0; i < touches.Length; i++)
			{
				touches[i].deltaPosition = Vector2.zero;
			}
		}

		// HostLoop.Reset: the devices, and the rest of the stand-in's device/service state.
		internal static void Reset()
		{
			held.Clear();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			EndFrame();
			Screen.SetResolution(1920, 1080, true);
			Physics2D.gravity = new Vector2(0f, -9.81f);
			UnityEngine.Analytics.Analytics.Events.Clear();
			UnityEngine.EventSystems.EventSystem.current = null;
		}
	}
}

/*
 * Stand-in for the Unity engine's Time, Input and Cursor. Engine.Step advances Time; the host sets
 * the player's input with SetAxis, Press and mousePosition, and axes and presses hold for one frame.
 */
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<object> pressed = new HashSet<object>();

		public static Vector3 mousePosition { get; set; }

		public static float GetAxis(string axisName) {
			axes.TryGetValue(axisName, out float value);
			return value;
		}
		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return pressed.Contains(button); }

		/// <summary>
		/// The host moves an axis for this frame
		/// </summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>
		/// The host presses a button (by name), a key (a KeyCode) or a mouse button (an int) this frame
		/// </summary>
		public static void Press(object buttonKeyOrMouseButton) { pressed.Add(buttonKeyOrMouseButton); }

		internal static void EndFrame() {
			axes.Clear();
			pressed.Clear();
		}
	}

	public enum CursorLockMode {
		None,
		Locked,
		Confined
	}

	public static class Cursor {
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
	}
}

// Stand-in for Unity's Input: the host presses, holds and releases buttons and keys, sets axes
// and the mouse position; the Down queries are true in the frame of the press only. Not the
// Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Return, Space, A }

	public static class Input
	{
		private static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static bool anyKeyDown { get { return down.Count > 0 || keysDown.Count > 0; } }

		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		/// <summary>True while the button is held, or while its axis is off zero.</summary>
		public static bool GetButton(string buttonName) { return held.Contains(buttonName) || GetAxis(buttonName) != 0f; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// The host's side.
		public static void PressButton(string buttonName) { if (held.Add(buttonName)) down.Add(buttonName); }
		public static void ReleaseButton(string buttonName) { held.Remove(buttonName); }
		public static void PressKey(KeyCode key) { if (keysHeld.Add(key)) keysDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { keysHeld.Remove(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame() { down.Clear(); keysDown.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); keysHeld.Clear(); keysDown.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
	}
}

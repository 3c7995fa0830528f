// Stand-in for Unity's engine: the player's input, set by the host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static Vector3 mousePosition = new Vector3(-1, -1, 0);
		// Host side: what is held down this frame; "down" and "up" are worked out against the last frame.
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseWasHeld;
		static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysWereHeld.Contains(key); }

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			keysWereHeld = new HashSet<KeyCode>(keysHeld);
		}
	}
}

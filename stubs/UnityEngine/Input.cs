// Stands in for the Unity engine's input: the start feeds a touch, a key or a click for one frame.
namespace UnityEngine {
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode? keyDown;
		public static Vector2? click;

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public enum TouchPhase { Moved }

	public enum KeyCode { Escape }
}

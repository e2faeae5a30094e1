// Stand-in for the Unity engine (not rebuilt): input as the host sets it. Positions count from the bottom left, as in Unity.
namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum KeyCode { None, Escape }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static Touch touch;
		static bool touching;

		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
		public static KeyCode keyDown;

		// The host's finger: one touch, seen as the mouse too.
		public static void SetTouch(Vector2 position, TouchPhase phase) {
			touch = new Touch { position = position, phase = phase };
			touching = true;
		}

		public static void ClearTouch() { touching = false; }

		// Where the finger touches this frame, in GUI coordinates (from the top left).
		internal static Vector2? Finger {
			get { return touching ? new Vector2(touch.position.x, Screen.height - touch.position.y) : (Vector2?)null; }
		}

		// Where a touch began this frame.
		internal static Vector2? Click { get { return touch.phase == TouchPhase.Began ? Finger : null; } }

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index) { return touch; }

		public static Vector3 mousePosition { get { return touch.position; } }
		public static bool GetMouseButtonDown(int button) { return touching && touch.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return touching && touch.phase == TouchPhase.Ended; }
		public static bool GetMouseButton(int button) { return touching && touch.phase != TouchPhase.Ended; }
		public static bool GetKey(KeyCode key) { return key == keyDown; }
	}
}

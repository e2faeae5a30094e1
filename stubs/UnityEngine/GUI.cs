// Stand-in for the Unity engine (not rebuilt): immediate-mode GUI at 320 x 480. Each frame's drawn items are kept
// for the host to print; a button is pressed when the frame's click lies in its rect, and a slider that took the click
// follows the finger until it is lifted.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyle {
		public string name;
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle(string name) { this.name = name; }
		public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
	}

	public class GUISkin : Object {
		public GUIStyle horizontalSliderThumb = new GUIStyle("horizontalsliderthumb");
	}

	public class DrawnItem {
		public string kind;
		public Rect rect;
		public string content;
		public override string ToString() { return kind + " '" + content + "' " + rect; }
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static readonly List<DrawnItem> Drawn = new List<DrawnItem>();
		static readonly List<DrawnItem> drawing = new List<DrawnItem>();
		static readonly List<Rect> windows = new List<Rect>();
		static List<Rect> lastWindows = new List<Rect>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2? click;
		static Rect? openWindow;
		static Rect? sliding;

		internal static void BeginFrame() {
			drawing.Clear();
			windows.Clear();
			offsets.Clear();
			click = Input.Click;
			if (click != null || Input.Finger == null) sliding = null;
		}

		internal static void EndFrame() {
			Drawn.Clear();
			Drawn.AddRange(drawing);
			lastWindows = new List<Rect>(windows);
		}

		static Rect Place(Rect r) {
			Vector2 o = offsets.Count > 0 ? offsets.Peek() : new Vector2(0, 0);
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static Rect Add(string kind, Rect r, string content) {
			Rect placed = Place(r);
			drawing.Add(new DrawnItem { kind = kind, rect = placed, content = content });
			return placed;
		}

		static string Name(Texture t) { return t == null ? "-" : t.name; }

		// The click is taken by the first control that it hits; a window drawn in the last frame covers what lies beneath it.
		static bool Hit(Rect placed) {
			if (click == null || !placed.Contains(click.Value)) return false;
			if (openWindow == null && lastWindows.Exists(w => w.Contains(click.Value))) return false;
			click = null;
			return true;
		}

		public static void Label(Rect r, string text, GUIStyle style) { Add("Label", r, text); }
		public static void Label(Rect r, Texture image) { Add("Label", r, Name(image)); }
		public static void Box(Rect r, string text) { Add("Box", r, text); }
		public static void Box(Rect r, string text, GUIStyle style) { Add("Box", r, text); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Add("Box", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image) { Add("Texture", r, Name(image)); }

		/// <summary>
		/// A button reports its press on the frame the touch begins inside its rect. Unity's
		/// GUI.Button returns true only when a press is released inside the button.
		/// </summary>
		public static bool Button(Rect r, string text, GUIStyle style) { return Hit(Add("Button", r, text)); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Hit(Add("Button", r, Name(image))); }

		public static float HorizontalSlider(Rect r, float value, float left, float right) {
			Rect placed = Add("Slider", r, value.ToString("0.00"));
			if (Hit(placed)) sliding = placed;
			else if (!placed.Equals(sliding)) return value;
			return left + (right - left) * Mathf.Clamp01((Input.Finger.Value.x - placed.x) / placed.width);
		}

		public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, text, "window"); }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) {
			Rect placed = Add("Window", r, text);
			windows.Add(placed);
			Rect? outer = openWindow;
			openWindow = placed;
			offsets.Push(new Vector2(placed.x, placed.y));
			// The window function runs at once, in drawing order, and Window returns the rect
			// unchanged. Unity runs window functions after OnGUI and returns the rect as moved by
			// GUI.DragWindow.
			func(id);
			offsets.Pop();
			openWindow = outer;
			return r;
		}

		internal static void BeginArea(Rect r) {
			Rect placed = Place(r);
			offsets.Push(new Vector2(placed.x, placed.y));
		}

		internal static void EndArea() {
			if (offsets.Count > 0) offsets.Pop();
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect r) { GUI.BeginArea(r); }
		public static void EndArea() { GUI.EndArea(); }
	}
}

// Stand-in for the Unity engine (not rebuilt): time, screen, application, debug log and attributes.
using System;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Screen {
		/// <summary>
		/// Fixed at 320 by 480 pixels in this stub, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 320; } }
		public static int height { get { return 480; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool showCursor = true;
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		/// <summary>
		/// Always IPhonePlayer here, whatever machine runs it, unlike Unity.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Engine.Output.Add("link: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Output.Add("log: " + message); }
		public static void LogError(object message) { Engine.Output.Add("error: " + message); }
	}

	public static class Gizmos {
		public static void DrawIcon(Vector3 center, string name) {}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}
}

// The host's part of the program (Unity's, on a phone): starts the game at its PreLoader scene, runs the frame loop,
// turns typed commands into touches and tilt, and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host {
	public const string Commands = "tap x y | drag x1 y1 x2 y2 | tilt a | wait seconds | quit";
	// How many numbers each command takes.
	static readonly Dictionary<string, int> numbers = new Dictionary<string, int> { { "tap", 2 }, { "drag", 4 }, { "tilt", 1 }, { "wait", 1 }, { "quit", 0 } };

	public static void Boot(string prefsPath) {
		PlayerPrefs.path = prefsPath;
		passed.Clear();
		Scenes.Register();
		Engine.Reset(1);
		Engine.Start("PreLoader");
		Engine.Frame();
	}

	// Runs one command; false once the program has quit.
	public static bool Execute(string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		if (!numbers.TryGetValue(words[0], out int count) || n.Length < count || n.Any(float.IsNaN)) {
			Engine.Output.Add("unknown command: " + line + " (" + Commands + ")");
			return true;
		}
		switch (words[0]) {
			case "tap":
				Touch(n[0], n[1], TouchPhase.Began);
				Touch(n[0], n[1], TouchPhase.Ended);
				break;
			case "drag":
				Touch(n[0], n[1], TouchPhase.Began);
				for (int i = 1; i <= 10; i++) Touch(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10, TouchPhase.Moved);
				Touch(n[2], n[3], TouchPhase.Ended);
				break;
			case "tilt":
				Input.acceleration = new Vector3(0, -n[0], 0);
				break;
			case "wait":
				for (int i = 0; i < Mathf.RoundToInt(n[0] / Engine.frameTime) && !Engine.QuitRequested; i++) Frame();
				break;
			case "quit":
				Engine.QuitRequested = true;
				break;
		}
		if (!Engine.QuitRequested) return true;
		Engine.Quit();
		return false;
	}

	// One frame with the finger at x, y (screen pixels from the top left).
	static void Touch(float x, float y, TouchPhase phase) {
		if (Engine.QuitRequested) return;
		Input.SetTouch(new Vector2(x, UnityEngine.Screen.height - y), phase);
		Frame();
		Input.ClearTouch();
	}

	static readonly StringBuilder passed = new StringBuilder();

	// One frame; a scene that it leaves is told with what its GUI drew last.
	static void Frame() {
		string scene = Application.loadedLevelName;
		Engine.Frame();
		if (scene == Application.loadedLevelName) return;
		passed.AppendFormat(CultureInfo.InvariantCulture, "== {0} (until t {1:0.00})\n", scene, Time.time);
		foreach (DrawnItem item in GUI.Drawn) passed.AppendLine("  " + item);
	}

	// The scene, what the GUI drew in the last frame, the 3D texts and objects on the screen,
	// then the sounds, links and log lines since the last call.
	public static string Screen() {
		var text = new StringBuilder(passed.ToString());
		passed.Clear();
		text.AppendFormat(CultureInfo.InvariantCulture, "== {0} (t {1:0.00})\n", Application.loadedLevelName, Time.time);
		foreach (DrawnItem item in GUI.Drawn) text.AppendLine("  " + item);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) {
			GameObject go = t.gameObject;
			var label = go.GetComponent<GUIText>();
			var sprite = go.GetComponent<SpriteText>();
			var toggle = go.GetComponent<UIStateToggleBtn>();
			if (label != null && label.text != string.Empty) text.AppendLine("  text '" + label.text + "'");
			// EZ GUI's own camera sees the HUD while LevelUI stands at its place.
			if (t.position.x < 50 && sprite != null) text.AppendLine("  hud '" + sprite.Text + "' " + sprite.color);
			if (t.position.x < 50 && toggle != null) text.AppendLine("  hud " + go.name + " " + toggle.StateName);
			if (t.position.x < 50 && go.GetComponent<UIButton>() != null) text.AppendLine("  hud " + go.name);
			Vector3 at;
			if (!Scenes.OnScreen(t.position, out at)) continue;
			string where = string.Format(CultureInfo.InvariantCulture, " at {0:0},{1:0}", at.x, at.y);
			var mesh = go.GetComponent<TextMesh>();
			if (mesh != null) text.AppendLine("  text '" + mesh.text + "'" + where);
			else if (go.renderer != null && go.renderer.enabled) text.AppendLine("  " + (t.parent == null ? "" : t.parent.name + "/") + go.name + where);
		}
		foreach (string line in Engine.Output) text.AppendLine("  " + line);
		Engine.Output.Clear();
		return text.ToString();
	}
}

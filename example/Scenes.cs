// The scene files' part: builds each scene's objects with the inspector values that the scripts expect.
// Art and sound are blank placeholders named after their fields.
using System.Reflection;
using UnityEngine;

public static partial class Scenes {

	/// <summary>
	/// Maps each scene name to the method that builds it. Level1 to Level50 (Settings.maxLevel)
	/// build the level layout with their number, Help and Credits build it with -2 and -1, and News
	/// and Options get only a camera.
	/// </summary>
	public static void Register() {
		Engine.AddScene("PreLoader", PreLoader);
		Engine.AddScene("SplashScreen", SplashScreen);
		Engine.AddScene("StartMenu", StartMenu);
		Engine.AddScene("Selector1", Selector);
		for (int level = 1; level <= Settings.maxLevel; level++) {
			// Each pass makes a fresh copy because a for loop shares one variable across passes;
			// lambdas closing over level would all see maxLevel + 1 once the loop ends.
			int number = level;
			Engine.AddScene("Level" + level, () => Level(number));
		}
		Engine.AddScene("Help", () => Level(-2));
		Engine.AddScene("Credits", () => Level(-1));
		for (int story = 1; story <= 6; story++) {
			// Stories 1 to 5 lead to levels 1, 11, 21, 31 and 41 (story * 10 - 9); story 6 gets 0,
			// which StoryController turns into a return to the start menu.
			int firstLevel = story < 6 ? story * 10 - 9 : 0;
			Engine.AddScene("Story" + story, () => Story(firstLevel));
		}
		Engine.AddScene("News", MainCamera);
		Engine.AddScene("Options", MainCamera);
	}

	// Where a world point stands on the screen, in pixels from the top left; false when the main camera does not see it.
	public static bool OnScreen(Vector3 world, out Vector3 screen) {
		screen = Vector3.zero;
		Camera camera = Camera.main;
		if (camera == null) return false;
		Vector3 v = camera.WorldToViewportPoint(world);
		// Viewport y grows upward, so 1 - v.y counts from the top: v = (0.5, 0.25) on a 320 by 480
		// screen gives (160, 360).
		screen = new Vector3(v.x * Screen.width, (1 - v.y) * Screen.height, v.z);
		// The v.z check drops points behind the camera, whose x and y can still fall inside 0 to
		// 1.
		return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
	}

	static Texture2D Texture(string name) {
		return new Texture2D(32, 32) { name = name };
	}

	static GameObject Make(string name, Vector3 position, GameObject parent, bool asset = false) {
		var go = new GameObject(name, asset);
		go.transform.SetParent(parent == null ? null : parent.transform);
		go.transform.position = position;
		return go;
	}

	// Fills the script's empty texture, clip and material fields with placeholders named after them.
	static T Fill<T>(T script) where T : Component {
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue(script) != null) continue;
			// IsAssignableFrom also matches Texture2D fields; array fields such as flags or track
			// lists never match, so builders set those by hand.
			if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(script, Texture(f.Name));
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
			if (f.FieldType == typeof(Material)) f.SetValue(script, new Material { name = f.Name });
		}
		return script;
	}

	static T Disabled<T>(GameObject go) where T : MonoBehaviour, new() {
		T script = go.AddComponent<T>();
		// The script is added switched off and stays idle until other code enables it.
		script.enabled = false;
		return script;
	}

	static void MainCamera() {
		Make("Main Camera", new Vector3(0, 0, -10), null).AddComponent<Camera>();
	}

	static AudioClip[] Clips(string name, int count) {
		var clips = new AudioClip[count];
		// Names count from 1: Clips("Rhythm", 3) gives Rhythm 1, Rhythm 2 and Rhythm 3.
		for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + " " + (i + 1));
		return clips;
	}

	// The persistent GameController with its GUI and dialogs, and the logo.
	static void PreLoader() {
		MainCamera();
		Fill(Make("PreLoader", Vector3.zero, null).AddComponent<PreLoader>());

		// Settings.GetMedalTimes and the level selector read gameController.playerManager, which
		// is wired just below.
		GameObject game = Make("GameController", Vector3.zero, null);
		game.AddComponent<AudioSource>().clip = new AudioClip("menuMusic");
		PlayerManager playerManager = game.AddComponent<PlayerManager>();
		game.AddComponent<GUIText>();
		game.AddComponent<FPSCounter>();
		Fill(game.AddComponent<CustomCursor>());
		GameController gameController = game.AddComponent<GameController>();
		gameController.playerManager = playerManager;
		gameController.previewDots = true;

		GameObject guiObject = Make("GuiController", Vector3.zero, game);
		// Fill runs before the arrays are assigned and leaves array fields empty, so flags and
		// tracks follow by hand.
		GuiController gui = Fill(guiObject.AddComponent<GuiController>());
		gui.flags = new[] { Texture("flagDefault"), Texture("flagEnglish"), Texture("flagGerman") };
		gui.rythmTracks = Clips("Rhythm", 3);
		gui.ambientTracks = Clips("Ambient", 50);
		gui.mainSkin = new GUISkin { name = "mainSkin" };
		gui.gc = gameController;
		Disabled<StartMenuGUI>(guiObject);
		Disabled<LangSelectorGUI>(guiObject);
		Disabled<OptionsGUI>(guiObject);
		Disabled<SelectorGUI>(guiObject);
		gui.levelGui = Disabled<LevelGUI>(guiObject);
		Disabled<NewsGUI>(guiObject);

		DialogController dialog = Make("DialogController", Vector3.zero, game).AddComponent<DialogController>();
		dialog.gameController = gameController;
		// The wiring goes both ways: the dialog holds the controller, and the controller holds the
		// GUI and the dialog.
		gameController.gui = gui;
		gameController.dialog = dialog;
	}

	static void SplashScreen() {
		MainCamera();
		Fill(Make("SplashScreen", Vector3.zero, null).AddComponent<SplashScreenGUI>());
	}

	// The menu's background: six planes crossfading over time.
	static void StartMenu() {
		MainCamera();
		GameObject background = Make("GuiBackground", new Vector3(0, 0, 10), null);
		GuiBackground planes = background.AddComponent<GuiBackground>();
		for (int i = 1; i <= 6; i++) {
			// Each plane sits 0.01 further back, from plane1 at z 10.01 to plane6 at 10.06, so no
			// two share a depth.
			GameObject plane = Make("plane" + i, new Vector3(0, 0, 10 + i * 0.01f), background);
			plane.AddComponent<Renderer>().material = new Material { name = "background" + i, mainTexture = Texture("background" + i) };
			// Sets GuiBackground's public fields plane1 to plane6 by name; a missing field would
			// make GetField return null and SetValue throw.
			typeof(GuiBackground).GetField("plane" + i).SetValue(planes, plane);
		}
	}
}

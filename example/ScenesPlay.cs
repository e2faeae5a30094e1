// The scene files' part for the level selector, the stories and the levels.
using UnityEngine;

public static partial class Scenes {

	// A point in the world that the main camera shows at x, y (pixels from the top left), distance in front of it.
	static Vector3 World(float x, float y, float distance) {
		// Flips y back to Unity's bottom-left origin before ScreenToWorldPoint; distance is the
		// depth in front of the camera. Camera.main must already exist, so callers build the
		// camera first.
		return Camera.main.ScreenToWorldPoint(new Vector3(x, Screen.height - y, distance));
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent, bool asset = false) {
		GameObject go = Make(name, position, parent, asset);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject Visible(GameObject go, string material) {
		go.AddComponent<Renderer>().material = new Material { name = material };
		return go;
	}

	// A tap target for each level, five in a row, two rows a pack, and the gates of the packs 1 to 4.
	static void Selector() {
		MainCamera();
		SelectorController selector = Make("SelectorController", Vector3.zero, null).AddComponent<SelectorController>();
		for (int level = 1; level <= Settings.maxLevel; level++) {
			// Column (level - 1) % 5 and row (level - 1) / 5: level 1 lands at (32, 71), level 7
			// at (96, 114) and level 11 at (32, 157).
			Vector3 at = World(32 + 64 * ((level - 1) % 5), 71 + 43 * ((level - 1) / 5), 10);
			// The name carries the number: SelectorController raycasts to a collider whose name
			// starts with Level and reads Substring(5).
			Visible(Box("Level" + level, at, new Vector3(0.9f, 0.9f, 0.2f), null), "levelButton");
		}
		selector.borders = new Border[4];
		for (int pack = 1; pack <= 4; pack++) {
			GameObject gate = Make("Gate" + pack, World(160, 92 + 86 * pack, 9.5f), null);
			Border border = gate.AddComponent<Border>();
			border.textLevel = Make("textLevel", World(100, 92 + 86 * pack, 9.4f), gate).AddComponent<TextMesh>();
			border.textPoints = Make("textPoints", World(220, 92 + 86 * pack, 9.4f), gate).AddComponent<TextMesh>();
			// The line at y 50 + 86 * pack falls between the last row of that pack and the first
			// row of the next: for pack 1, y 136 lies between rows 114 and 157.
			border.line = Visible(Make("line", World(160, 50 + 86 * pack, 9.4f), gate), "gateLine");
			// SelectorController.Start fills borders[Number - 1] for packs numbered above 0, so
			// all four slots must be set.
			selector.borders[pack - 1] = border;
		}
	}

	static void Story(int firstLevel) {
		MainCamera();
		Fill(Make("Story", Vector3.zero, null).AddComponent<StoryController>()).firstLevel = firstLevel;
	}

	static ParticleEmitter Particles(string name) {
		return Make(name, Vector3.zero, null, true).AddComponent<ParticleEmitter>();
	}

	// A spoing from start to end: its ends, mid, cords, hint and the zone above it that catches the ball.
	static Spoing Spoing(string name, Vector3 start, Vector3 end, bool asset) {
		Vector3 mid = (start + end) / 2;
		GameObject root = Make(name, mid, null, asset);
		Spoing spoing = root.AddComponent<Spoing>();
		spoing.power = new Vector3(4, 40, 0);
		spoing.pointLeft = Visible(Make("pointLeft", start, root, asset), "spoingEnd");
		spoing.pointRight = Visible(Make("pointRight", end, root, asset), "spoingEnd");
		spoing.mid = Make("mid", mid, root, asset);
		// Fits the zone as Spoing.setPosition does, but unclamped: Spoing_first, from x -1 to 1,
		// gets a zone 2 wide centred 0.3 above its mid.
		spoing.zone = Box("zone", mid + new Vector3(0, 0.3f, 0), new Vector3(end.x - start.x, 1, 1), root, asset);
		spoing.zone.AddComponent<ActivationCollider>().parent = root;
		spoing.cordLeft = Visible(Make("cordLeft", mid, root, asset), "cord");
		spoing.cordRight = Visible(Make("cordRight", mid, root, asset), "cord");
		// Spoing.Start hides this at once; ShowHints shows it only while
		// gameController.previewDots is true, which PreLoader sets.
		spoing.hint = Visible(Make("previewDots", mid + new Vector3(0, 2, 0), root, asset), "previewDots");
		return spoing;
	}

	static CollectPoint Point(string name, Vector3 at, bool asset) {
		GameObject go = Visible(Box(name, at, new Vector3(0.6f, 0.6f, 0.6f), null, asset), "collectPoint");
		CollectPoint point = go.AddComponent<CollectPoint>();
		point.clips = Clips("collect", 16);
		point.particleEffect = Particles("collectParticles");
		return point;
	}

	// One layout for every level, Help (-2) and Credits (-1): two spoings up to the goal, points, a sound and a hint.
	static void Level(int number) {
		GameObject cameraObject = Make("Main Camera", new Vector3(0, 1.5f, -10), null);
		cameraObject.AddComponent<Camera>();

		GameObject controllerObject = Make("LevelController", Vector3.zero, null);
		LevelController level = Fill(controllerObject.AddComponent<LevelController>());
		level.levelNumber = number;
		level.loop = controllerObject.AddComponent<AudioSource>();
		// Max keeps Help (-2) and Credits (-1) on Loop1; level 7 gets Loop7.
		level.loopClipName = "Loop" + System.Math.Max(number, 1);
		level.clipsLong = Clips("clipsLong", 21);
		level.spoingInCreation = Visible(Make("spoingInCreation", Vector3.zero, null, true), "spoingEnd");
		level.collectPoint = Point("CollectPoint", Vector3.zero, true).gameObject;
		level.spoingTemplate = Spoing("Spoing", Vector3.zero, new Vector3(1, 0, 0), true);

		// The name must stay Ball, because Spoing.OnZoneEnter ignores any other collider.
		GameObject ball = Visible(Box("Ball", new Vector3(0, 1.5f, 0), new Vector3(0.5f, 0.5f, 0.5f), null), "ball");
		// Physics.Step skips colliders without a Rigidbody, so this makes the ball one side of
		// every trigger check. With drag 1.5 and a 0.02 s step, speed is multiplied by 0.97 each
		// step.
		ball.AddComponent<Rigidbody>().drag = 1.5f;
		BallState ballState = ball.AddComponent<BallState>();
		ballState.initBallDrag = 1.5f;
		ballState.blink = ball.AddComponent<Animation>();
		ballState.destroyEffect = Visible(Make("DestroyEffect", Vector3.zero, null, true), "destroyEffect");
		cameraObject.AddComponent<CameraScrolling>();

		GameObject ui = Make("LevelUI", Vector3.zero, null);
		LevelUI levelUI = ui.AddComponent<LevelUI>();
		levelUI.pointsLabel = Make("pointsLabel", Vector3.zero, ui).AddComponent<SpriteText>();
		levelUI.timeLabel = Make("timeLabel", Vector3.zero, ui).AddComponent<SpriteText>();
		levelUI.muteButton = Make("muteButton", Vector3.zero, ui).AddComponent<UIStateToggleBtn>();
		levelUI.clockIcon = Make("clockIcon", Vector3.zero, ui).AddComponent<UIButton>();

		// Save spoings get the end material in Spoing.Start. The first spans x -1 to 1 under the
		// ball at (0, 1.5); the second spans 1.5 to 3.5 at y 4, below the goal at (2.5, 8.5).
		Spoing("Spoing_first", new Vector3(-1, 0, 0), new Vector3(1, 0, 0), false).isSaveSpoing = true;
		Spoing("Spoing_second", new Vector3(1.5f, 4, 0), new Vector3(3.5f, 4, 0), false).isSaveSpoing = true;
		Point("CollectPoint1", new Vector3(0, 3, 0), false);
		Point("CollectPoint2", new Vector3(0, 4, 0), false).onlyCollectOnce = true;
		Point("CollectPoint3", new Vector3(2.5f, 6, 0), false);

		GameObject soundObject = Visible(Box("CollectSound", new Vector3(2.5f, 7, 0), new Vector3(0.6f, 0.6f, 0.6f), null), "collectSound");
		soundObject.AddComponent<Animation>();
		CollectSound sound = Fill(soundObject.AddComponent<CollectSound>());
		sound.clips = Clips("collectSound", 4);
		foreach (string colour in new[] { "blau", "braun", "gelb", "gruen", "lila", "orange", "rot" }) {
			// These are seven colours, braun among them, while Goal's list below has six. Each
			// must match a public field named particles_ plus the colour, or GetField returns null
			// and SetValue throws.
			typeof(CollectSound).GetField("particles_" + colour).SetValue(sound, Particles("particles_" + colour));
		}

		Hint hint = Fill(Box("Hint", new Vector3(0, 0.9f, 0), new Vector3(2, 0.6f, 1), null).AddComponent<Hint>());
		hint.hintText = "Hint1";
		hint.hintId = 1;
		hint.hintPlane = Visible(Make("hintPlane", new Vector3(0, 1, 0.5f), hint.gameObject), "hintPlane");

		Goal goal = Visible(Box("Goal", new Vector3(2.5f, 8.5f, 0), new Vector3(1, 1, 1), null), "goal").AddComponent<Goal>();
		foreach (string colour in new[] { "blau", "gelb", "gruen", "lila", "orange", "rot" }) {
			typeof(Goal).GetField("particles_" + colour).SetValue(goal, Particles("particles_" + colour));
		}
		// Centred at y -6, below the lowest spoing at y 0.
		Box("DeathZone", new Vector3(1, -6, 0), new Vector3(40, 1, 4), null);

		// The light area: white, around it black.
		var light = new Texture2D(64, 64) { name = "planeLight" };
		// Only an 8-pixel frame is painted, where x or y is below 8 or from 56 up, leaving the
		// inner 48 by 48 pixels untouched.
		for (int x = 0; x < 64; x++) {
			for (int y = 0; y < 64; y++) {
				if (x < 8 || x >= 56 || y < 8 || y >= 56) light.SetPixel(x, y, Color.black);
			}
		}
		// Centred at (1, 3) and 14 by 22, the box spans x -6 to 8 and y -8 to 14, at z 2.
		GameObject plane = Box("Plane", new Vector3(1, 3, 2), new Vector3(14, 22, 0.1f), null);
		plane.AddComponent<Renderer>().material = new Material { name = "plane", mainTexture = light };
		plane.AddComponent<BoundingTest>();

		foreach (string creature in new[] { "Owl", "Bat", "Spider" }) {
			// Height is twice the name's length, so Owl and Bat sit at y 6 and Spider at y 12;
			// materials take the lower-case name.
			GameObject go = Visible(Make(creature, new Vector3(-3, creature.Length * 2, 0.5f), null), creature.ToLower());
			go.AddComponent<Animation>();
		}
		GameObject.Find("Owl").AddComponent<Blink>();
		GameObject.Find("Bat").AddComponent<Fly>();
		GameObject.Find("Spider").AddComponent<Idle>();
	}
}

// The scene files' part for the level selector, the stories and the levels.
using UnityEngine;

public static partial class Scenes {

	// A point in the world that the main camera shows at x, y (pixels from the top left), distance in front of it.
	static Vector3 World(float x, float y, float distance) {
		return Camera.main.ScreenToWorldPoint(new Vector3(x, Screen.height - y, distance));
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent) {
		GameObject go = Make(name, position, parent, parent != null && !parent.activeInHierarchy && parent.name.EndsWith("Prefab"));
		go.AddComponent<Collider>().size = size;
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
		for (int level = 1; level <= 50; level++) {
			Vector3 at = World(32 + 64 * ((level - 1) % 5), 71 + 43 * ((level - 1) / 5), 10);
			Visible(Box("Level" + level, at, new Vector3(0.9f, 0.9f, 0.2f), null), "levelButton");
		}
		selector.borders = new Border[4];
		for (int pack = 1; pack <= 4; pack++) {
			GameObject gate = Make("Gate" + pack, World(160, 92 + 86 * pack, 9.5f), null);
			Border border = gate.AddComponent<Border>();
			border.textLevel = Make("textLevel", World(100, 92 + 86 * pack, 9.4f), gate).AddComponent<TextMesh>();
			border.textPoints = Make("textPoints", World(220, 92 + 86 * pack, 9.4f), gate).AddComponent<TextMesh>();
			border.line = Visible(Make("line", World(160, 50 + 86 * pack, 9.4f), gate), "gateLine");
			selector.borders[pack - 1] = border;
		}
	}

	static void Story(int firstLevel) {
		MainCamera();
		Fill(Make("Story", Vector3.zero, null).AddComponent<StoryController>()).firstLevel = firstLevel;
	}

	static void Level(int number) {
		MainCamera();
	}
}

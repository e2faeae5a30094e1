using UnityEngine;

public static partial class Scenes {
	static void Selector() { MainCamera(); }
	static void Level(int number) { MainCamera(); }
	static void Story(int firstLevel) { MainCamera(); }
}

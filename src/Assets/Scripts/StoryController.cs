using UnityEngine;

// A story scene: its picture until a tap, then the pack's first dungeon (or, after the last story, the start menu).
public class StoryController : MonoBehaviour {
	
	public Texture2D picture;
	// The first dungeon of the pack; 0 after the last level.
	public int firstLevel;
	
	void Update () {
		if(Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began) {
			return;
		}
		GameController gameController = GameController.GetInstance();
		if(firstLevel > 0) {
			gameController.LoadDungeon(firstLevel);
		} else {
			gameController.LoadStartMenu();
		}
		enabled = false;
	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), picture);
	}
}

using UnityEngine;
using System.Collections;

// The level selector: a tap on a level of an open pack loads it; the gates show what a locked pack needs.
public class SelectorController : MonoBehaviour {
	
	public int levelPointsSum;
	public int loadingLevel;
	public GameController gameController;
	// The gates of the level packs 1 to 4.
	public Border[] borders;
	
	void Start () {
		gameController = GameController.GetInstance();
		levelPointsSum = gameController.LevelPointsSum();
		foreach(LevelPack levelPack in gameController.GetLevelPacks()) {
			if(levelPack.Number > 0) {
				borders[levelPack.Number-1].SetLevelPack(levelPack);
			}
		}
	}
	
	void Update () {
		if(loadingLevel > 0) {
			return;
		}
		if(gameController.loadLevel > 0) {
			int level = gameController.loadLevel;
			gameController.loadLevel = 0;
			SelectLevel(level);
			return;
		}
		if(Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began || Input.GetTouch(0).position.y > Screen.height - 50) {
			return;
		}
		Vector3 touch = Input.GetTouch(0).position;
		touch.z = -Camera.main.transform.position.z;
		Vector3 origin = Camera.main.transform.position;
		RaycastHit hit;
		if(Physics.Raycast(origin, Camera.main.ScreenToWorldPoint(touch) - origin, out hit, 100) && hit.collider.name.StartsWith("Level")) {
			SelectLevel(System.Convert.ToInt32(hit.collider.name.Substring(5)));
		}
	}
	
	void SelectLevel(int level) {
		if(gameController.playerManager.GetCurrentLevelPack(level).Locked) {
			return;
		}
		loadingLevel = level;
		StartCoroutine(WaitAndLoad());
	}
	
	// One moment for SelectorGUI to show what loads.
	IEnumerator WaitAndLoad() {
		yield return new WaitForSeconds(0.3f);
		gameController.LoadDungeon(loadingLevel);
	}
}

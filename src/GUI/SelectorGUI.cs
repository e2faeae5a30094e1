/*
 * Draws the level selector overlay: a top bar with an exit to the start menu, the player's level
 * and the selector's summed level points, a loading banner while a level loads, and a purchase
 * button in the lite build. It reads SelectorController, which Init finds in the scene and which
 * must be set before OnGUI runs.
 */
using UnityEngine;

public class SelectorGUI : MonoBehaviour {
	
	private GuiController gui;
	private SelectorController selectorController;
	
	private void Init() {
		gui = GuiController.GetInstance();
		// The as-cast yields null when no SelectorController is in the scene.
		selectorController = FindObjectOfType(typeof(SelectorController)) as SelectorController;
	}
	
	private void OnGUI() {
		GUI.skin = gui.mainSkin;
				
		// Balkenanzeige
		GUI.DrawTexture(new Rect(0, 0, gui.width, Scale.H(50)), gui.hintergrundGrau);
		GUI.DrawTexture(new Rect(0, Scale.H(50), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		
		// Button x
		if(GUI.Button(new Rect(Scale.W(7), Scale.H(7), Scale.H(36), Scale.H(36)), gui.exitIcon, "SmallButton")) {
			gui.OnButtonPressed();	
			gui.gc.LoadStartMenu();
		}
		
		// MagicPoints
		GUI.DrawTexture(new Rect(Scale.W(245), Scale.H(7), Scale.H(36), Scale.H(36)), gui.levelPointIcon);
		// The icon sits at a fixed design x, while the points label is placed relative to the
		// right edge.
		GUI.Label(new Rect(gui.width - Scale.W(35), Scale.H(5), Scale.W(80), Scale.H(40)), selectorController.levelPointsSum.ToString(), Scale.Style("Big", "Bold", "Left"));
		
		// Plaz
		GUI.Label(new Rect(Scale.W(150), Scale.H(5), Scale.W(80), Scale.H(40)), Loca.Text("level") + " " + gui.gc.player.Level.ToString(), Scale.Style("Big", "Bold", "Left"));
		
		// A loadingLevel above zero shows the banner, naming that level through DungeonName.
		if(selectorController.loadingLevel > 0) {
			GUI.DrawTexture(new Rect(0, Scale.H(360), gui.width, Scale.H(30)), gui.hintergrundGrau);
			GUI.Label(new Rect(0, Scale.H(360), gui.width, Scale.H(30)), "Loading " + selectorController.gameController.DungeonName(selectorController.loadingLevel), Scale.Style("Small", "Light", "Middle"));
			GUI.DrawTexture(new Rect(0, Scale.H(360), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, Scale.H(390), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		}
				
		if(Settings.Lite == true) {
			// Anchored to the bottom of the GUI area, so it follows gui.height.
			if(GUI.Button(new Rect(0, gui.height - Scale.H(40), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
				gui.gc.RequestLite();	
			}
			GUI.Label(new Rect(0, gui.height - Scale.H(40), gui.width, Scale.H(40)), Loca.Text("buyFullRequestHeader"), Scale.Style("Big", "Light", "Middle"));
			GUI.DrawTexture(new Rect(0, gui.height - Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, gui.height - Scale.H(1), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		}

	}

}

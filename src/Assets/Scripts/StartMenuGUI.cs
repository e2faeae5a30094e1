/*
 * Draws the start menu with immediate-mode GUI: a row of four icon buttons between two separator
 * lines, plus a store banner in the Lite build. The buttons hand off to GuiController to load the
 * level selector or open options.
 */
using UnityEngine;

public class StartMenuGUI : MonoBehaviour {

	private GuiController gui;
	
	void Init(){
		gui = GuiController.GetInstance();
	}
	void Reactivate(){
		
	}
	
	void OnGUI() {
		// gui is set only in Init, so Init must have run before the first OnGUI.
		if(gui.IsHidden){ return; }
		GUI.skin = gui.mainSkin;
		
		GUI.DrawTexture(new Rect(0, Scale.H(335), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(395), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		
		
		// Buttons sit left to right at 33, 99, 165 and 231: exit, store, play and options.
		if(GUI.Button(new Rect(Scale.W(99), Scale.H(338), Scale.H(56), Scale.H(56)), gui.garnetorIcon, "SmallButton")) {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=garnetor");
		}
		
		if (GUI.Button(new Rect(Scale.W(165), Scale.H(338), Scale.H(56), Scale.H(56)), gui.playIcon, "SmallButton")) {
			gui.OnButtonPressed();
			gui.gc.LoadSelector();
		}
		
		if (GUI.Button(new Rect(Scale.W(231), Scale.H(338), Scale.H(56), Scale.H(56)), gui.optionsIcon, "SmallButton")) {
			gui.OnButtonPressed();
			gui.EnableGui("OptionsGUI");
		}
		
		if (GUI.Button(new Rect(Scale.W(33), Scale.H(338), Scale.H(56), Scale.H(56)), gui.exitIcon, "SmallButton")) {
			Application.Quit();
		}
		
		
		// Display Lite Version-Hinweis
		if(Settings.Lite){
			// The empty-label button makes the whole bar clickable, and the label drawn after it
			// supplies the text.
			if(GUI.Button(new Rect(0, Scale.H(396), gui.width, Scale.H(40)), "", "BalkenButton")){
				Application.OpenURL("https://play.google.com/store/apps/developer?id=garnetor");
			}
			GUI.Label(new Rect(0, Scale.H(396), gui.width, Scale.H(40)), Loca.Text("buyFullRequestHeader"), Scale.Style("Big", "Light", "Middle"));
			
			GUI.DrawTexture(new Rect(0, Scale.H(436), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		}
	}
}

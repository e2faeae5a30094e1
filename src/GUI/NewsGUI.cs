/*
 * Draws a news screen with Unity's immediate-mode GUI on every OnGUI pass: a header with an exit
 * button and logo, then an area of buttons that open store or web pages through
 * Application.OpenURL. The shared GuiController supplies the skin, width and textures. It must be
 * assigned through Init before OnGUI runs, because OnGUI reads it on its first line.
 */
using UnityEngine;

public class NewsGUI : MonoBehaviour {
	
	private GuiController gui;
	
	private void Init() {
		gui = GuiController.GetInstance();
	}
	
	private void OnGUI() {
		GUI.skin = gui.mainSkin;
		
		GUI.DrawTexture(new Rect(0, 0, gui.width, Scale.H(320)), gui.hintergrundGrau);
		GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		
		// Reports the press to the controller, then passes this component to DisableGui to close
		// the screen.
		if(GUI.Button(new Rect(Scale.H(5), Scale.W(5), Scale.H(30), Scale.H(30)), gui.exitIcon, "SmallButton")) {
			gui.OnButtonPressed();
			gui.DisableGui(this);
		}
		
		GUI.Box(new Rect(0, Scale.H(40), gui.width, Scale.H(60)), gui.garnetorLogoBig, "none");
		// The area shifts every later GUI rect down by Scale.H(60). For example, a bar placed at
		// Scale.H(140) appears at Scale.H(200) on screen, until EndArea closes the area.
		GUILayout.BeginArea(new Rect(0, Scale.H(60), gui.width, Scale.H(420)));
		
		if(GUI.Button(new Rect(Scale.W(250), Scale.H(46), Scale.H(64), Scale.H(64)), gui.fireCraftLogo, "RectButton")) {
			OnFireCraftClicked();
		}
		
		// Both logo buttons and the first bar share OnFireCraftClicked, so all three open the same
		// page.
		if(GUI.Button(new Rect(Scale.W(250), Scale.H(116), Scale.H(64), Scale.H(20)), gui.appStoreLogo, "RectButton")) {
			OnFireCraftClicked();
		}
		
		GUI.Label(new Rect(Scale.W(5), Scale.H(48), Scale.W(235), Scale.H(80)), Loca.Text("newsFireCraftDescription"), Scale.Style("Small", "Light", "Left"));
		
		// Each bar is an empty button with a label drawn afterwards on the same rect, so the text
		// sits on top of the button's background.
		if(GUI.Button(new Rect(0, Scale.H(140), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
			OnFireCraftClicked();	
		}
		GUI.Label(new Rect(0, Scale.H(140), gui.width, Scale.H(40)), Loca.Text("getNewApp"), Scale.Style("Big", "Bold", "Middle"));
		
		if(GUI.Button(new Rect(0, Scale.H(180), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
			gui.OnButtonPressed();
			// Settings.appId is appended to the review link, so the page shown depends on that
			// setting.
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id="+Settings.appId);	
		}
		GUI.Label(new Rect(0, Scale.H(180), gui.width, Scale.H(40)), Loca.Text("newsRateButton"), Scale.Style("Big", "Bold", "Middle"));
		
		if(GUI.Button(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
			gui.OnButtonPressed();
			Application.OpenURL("http://gamestudio.example/");	
		}
		GUI.Label(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), Loca.Text("newsVistHomepageButton"), Scale.Style("Big", "Bold", "Middle"));
		
		// Linien
		GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		// Separators are drawn after the bars so they appear over them.
		GUI.DrawTexture(new Rect(0, Scale.H(140), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(180), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(220), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(260), gui.width, Scale.H(1)), gui.trennlinieWeiss);

		GUILayout.EndArea();
	}
	
	private void OnFireCraftClicked() {
		gui.OnButtonPressed();
		// Only the Hd version gets the first link; every other version falls through to the
		// second.
		if (Settings.Version == Version.Hd) {
			Application.OpenURL("itms-apps://itunes.com/apps/firecrafthd");	
		} else {
			Application.OpenURL("itms-apps://itunes.com/apps/firecraft");
		}
	}
}

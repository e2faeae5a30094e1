/*
 * Level HUD: Update copies points, time text and colour, the bonus clock icon and the mute state
 * from LevelController into sprite widgets, while OnGUI draws immediate-mode pause and mute
 * buttons that call back into LevelController. Hide and Show toggle OnGUI drawing and shift the
 * object 100 units along x.
 */
using UnityEngine; 

public class LevelUI : MonoBehaviour {
	public SpriteText pointsLabel;
	public SpriteText timeLabel;
	public UIStateToggleBtn muteButton;
	
	public UIButton clockIcon;
	
	private LevelController levelController;
	private GuiController gui;
	
	private bool isHidden;
	
	// Use this for initialization
	public void Start () {
		levelController = LevelController.GetInstance();
		gui = GuiController.GetInstance();
	}
	
	public void Update() {
		if( Time.frameCount % 3 != 0 ){ return; }//Nur alle 3 Frames, da sonst zu oft!
		
		//Punkte-Anzeige
		pointsLabel.Text = levelController.collectedPoints.ToString();
		
		//Zeit und Anzeigen-Farbe
		timeLabel.Text = levelController.actualTimeString;
		timeLabel.color = levelController.actualColor;
		
		if (levelController.soundBonusTime > 0 || levelController.pointBonusTime > 0)
			clockIcon.gameObject.active = true;
		else
			clockIcon.gameObject.active = false;
		
		if( levelController.gameController.GetMute() ){
			// State 1 shows muted and 0 shows unmuted.
			muteButton.SetState(1);
		}else{
			muteButton.SetState(0);
		}
	}
	
	public void OnGUI() {
		// Only the OnGUI buttons are suppressed; Update keeps refreshing the labels.
		if(isHidden){ return; }
		
		GUI.skin = gui.mainSkin;
		
		//Pause-Button (Kann nicht in Update, da Alpha noch nicht passt)
		if( GUI.Button(new Rect(Scale.W(10), Scale.H(4), Scale.H(30), Scale.H(30)), gui.pauseIcon, "RectButton")){
			OnPausePressed();
		}
		
		//Mute-Button
		if(levelController.gameController.GetMute()){
			// The icon reflects the current mute state, and both branches toggle it the same way.
			if(GUI.Button(new Rect(Scale.W(40), Scale.H(4), Scale.H(30), Scale.H(30)), gui.soundOff, "RectButton")) {
				OnMutePressed();
			}
		}else{
			if(GUI.Button(new Rect(Scale.W(40), Scale.H(4), Scale.H(30), Scale.H(30)), gui.soundOn, "RectButton")) {
				OnMutePressed();
			}
		}
	}
	
	public void OnPausePressed(){
		Debug.Log("Pause");
		levelController.PauseLevel();
	}
	
	public void OnMutePressed(){
		Debug.Log("Mute State:"+muteButton.StateName);
		levelController.ToggleMute();
	}
	
	public void Show(){
		isHidden = false;
		// Show and Hide must alternate; two Hides in a row leave the HUD 200 units off.
		transform.position -= new Vector3(100, 0, 0);
	}
	public void Hide(){
		isHidden = true;
		transform.position += new Vector3(100, 0, 0);
	}
}

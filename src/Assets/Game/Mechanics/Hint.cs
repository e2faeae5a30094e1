/*
 * Shows a one-time tip overlay when the ball falls into the hint trigger. Start hides the hint
 * plane if the game controller says not to show the hint, and does the same for hint 9 in lite
 * mode. OnTriggerEnter opens the overlay, calls DisableHint, clears levelStarted and may aim the
 * camera at lookAt. OnGUI draws the panel while it is open, and its button reverses those steps.
 */
using UnityEngine;

public class Hint : MonoBehaviour 
{
    public Animation triggeredAnimation;
	public Texture2D picture;
	public float pictureScaleFactor;
	public int heightOffset;
	public int XOffset;
	public string hintText;
	public int hintId;
	public GameObject lookAt;
	public GameObject hintPlane;
	
	public AudioClip hintSound;

	LevelController levelController;
	GameController gameController;
	CameraScrolling cam;
    
	bool wasActivated;
	bool isActive;
	GuiController gui;

	string hintLocaText;

	void Awake()
	{
		cam = Camera.main.GetComponent<CameraScrolling>();
		// A zero from the inspector counts as unset and becomes scale 1.
		if(pictureScaleFactor == 0)
			pictureScaleFactor = 1;
		if(heightOffset == 0)
			heightOffset = 0;
	}

	void Start () 
	{
		levelController = LevelController.GetInstance();
		gameController = GameController.GetInstance();
		gui = gameController.gui;

        if (triggeredAnimation)
        {
            // Pushes the optional animation 20 units back along z. The trigger moves it forward 20
            // and dismissing moves it back 20, so the offsets pair up.
            triggeredAnimation.transform.position -= new Vector3(0, 0, 20);
        }

		if(gameController.DontShowHint(hintId))
		{
			hintPlane.active = false;
        }

		if(Settings.Lite && hintId == 9)
		{
			hintPlane.active = false;
			wasActivated = true;
		}

		hintLocaText = Loca.Text(hintText);
	}

	void OnTriggerEnter (Collider other) 
	{
		if(wasActivated)
			return;
			
		if(other.name != "Ball")
			return;

		// KISS Player is not moving up
        if (other.rigidbody.velocity.y >= 0)
		{
			return;
		}

		if(gameController.DontShowHint(hintId))
			return;
			
		isActive = true;
		wasActivated = true;
		gameController.DisableHint(hintId);

		levelController.levelStarted = false;
		
		AudioSource.PlayClipAtPoint(hintSound, transform.position, gameController.GetSoundVolume());
		
        if (triggeredAnimation)
		{
            triggeredAnimation.transform.position += new Vector3(0, 0, 20);
		}
        
        if (lookAt != null)
		{
			cam.SetTempGoal(lookAt);
		}
	}

	void OnGUI()
	{
		if(!isActive)
			return;
			
		GUI.skin = gui.mainSkin;	

		if(picture != null)
		{
			// Centres the picture by subtracting half its scaled width, Scale.H(60)*factor, from
			// half the screen width, then adds XOffset.
			float picturePosX = gui.width*0.5f-Scale.H(30)*pictureScaleFactor+Scale.H(XOffset);
			
			if(triggeredAnimation != null)
            {
				// With an animation present, the picture sits Scale.H(140) from the right edge
				// instead.
				picturePosX = gui.width - Scale.H(140) + Scale.H(XOffset);
            }
								
			GUI.DrawTexture(new Rect(picturePosX,Scale.H(100)+Scale.H(heightOffset),Scale.H(60)*pictureScaleFactor,Scale.H(60)*pictureScaleFactor),picture);
		}
						
		// Grey panel spanning Scale.H(180) to Scale.H(420), which holds the labels, the button and
		// the divider lines.
		GUI.DrawTexture(new Rect(0, Scale.H(180), gui.width, Scale.H(240)) ,gui.hintergrundGrau);

		GUI.Label(new Rect(0, Scale.H(180), gui.width, Scale.H(45)), Loca.Text("tip"), Scale.Style("Big","Bold","Middle"));
		GUI.Label(new Rect(Scale.W(10), Scale.H(230), gui.width-Scale.W(10), Scale.H(120)), hintLocaText, Scale.Style("Small","Light","Left"));				

		// The button has no text; the ok label drawn after it appears over the button.
		if(GUI.Button(new Rect(0, Scale.H(380), gui.width, Scale.H(40)), string.Empty, "BalkenButton"))
		{
			// Undoes what OnTriggerEnter set, then hides the plane.
			isActive = false;
			levelController.levelStarted = true;
			cam.ResetGoal();

            if (triggeredAnimation)
            {
                triggeredAnimation.transform.position -= new Vector3(0, 0, 20);
            }

            hintPlane.active = false;
		}
		GUI.Label(new Rect(Scale.W(10), Scale.H(341), gui.width-Scale.W(10), Scale.H(120)), Loca.Text("ok"), Scale.Style("Big","Light","Middle"));		

		GUI.DrawTexture(new Rect(0, Scale.H(180), gui.width, Scale.H(1)) ,gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(220), gui.width, Scale.H(1)) ,gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(380), gui.width, Scale.H(1)) ,gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(420), gui.width, Scale.H(1)) ,gui.trennlinieWeiss);
	}
}

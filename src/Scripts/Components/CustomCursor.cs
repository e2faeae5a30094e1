using UnityEngine;

public class CustomCursor : MonoBehaviour {
	public Texture cursorImagePassive;
	public Texture cursorImageActive;
	
	bool mouseDown;
	
	void Start () {
		Screen.showCursor = false;
	}
	
	void Update () {
		// Test a mouse button press, left mouse buttons
		if ( Input.GetMouseButtonDown(0) ){
			mouseDown = true;
		}
		
		if ( Input.GetMouseButtonUp(0) ){
			mouseDown = false;
		}
	}
	
	void OnGUI () {
		// Take copy of mouse position
		Vector3 mousePos = Input.mousePosition;
		// Build Rect on mouse position with image dimensions
		Rect pos =  new Rect( mousePos.x - 32, Screen.height - mousePos.y + 20, cursorImagePassive.width, cursorImagePassive.height );
		// Place image at pos; down state won't be drawn if mouse is up
		if (!mouseDown){
			GUI.Label( pos, cursorImagePassive );
		}
		// Place image at pos; down state won't be drawn if mouse is up
		if (mouseDown){
			GUI.Label( pos, cursorImageActive );
		}
	}
}

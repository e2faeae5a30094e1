/*
 * Shows a centred logo for two seconds, then loads the "SplashScreen" scene. In the HD version it
 * also turns the screen to follow the device every frame.
 */
using UnityEngine;
using System.Collections;

public class PreLoader : MonoBehaviour {
	
	public Texture2D logo;
		
	// Use this for initialization
	public IEnumerator Start() {
		// Start runs as a coroutine, so the scene load happens after the wait without blocking
		// frames.
		yield return new WaitForSeconds(2.00f);
		
		Application.LoadLevel("SplashScreen");
	}
	
	public void Update() {
		//update screen orientation in HD
		if	(Settings.Version == Version.Hd)
			UpdateOrientation();
	}
	
	private void OnGUI() {
		// Both dimensions use Scale.H, so the 256 by 64 logo keeps its aspect ratio.
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - Scale.H(128), Screen.height * 0.5f - Scale.H(64), Scale.H(256), Scale.H(64)), logo);
	}
	
	void UpdateOrientation() {
		switch (Input.deviceOrientation) 
		{
		case DeviceOrientation.Portrait:
			Screen.orientation = ScreenOrientation.Portrait;
			break;
		case DeviceOrientation.PortraitUpsideDown:
			Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			break;
		case DeviceOrientation.LandscapeRight:
			Screen.orientation = ScreenOrientation.LandscapeRight;
			break;
		case DeviceOrientation.LandscapeLeft:
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			break;
		// Flat or unknown readings leave the current orientation unchanged.
		case DeviceOrientation.Unknown:
		case DeviceOrientation.FaceDown:
		case DeviceOrientation.FaceUp:
			break;
		}
	}
}

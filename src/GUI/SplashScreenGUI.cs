/*
 * Shows the centred logo for a tenth of a second, then loads the "StartMenu" scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenGUI : MonoBehaviour {
	
	public Texture2D logo;
	
	private GuiController gui;
	
	// Use this for initialization
	public IEnumerator Start() {
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("StartMenu");
	}
	
	private void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - Scale.H(128), Screen.height * 0.5f - Scale.H(64), Scale.H(256), Scale.H(64)), logo);
	}
}

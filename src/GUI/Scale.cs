/*
 * Converts coordinates from a 320 by 480 design space to pixels and chooses font style names by
 * screen width.
 */
using UnityEngine;

public class Scale : MonoBehaviour {
	public Scale() {
	}
	
	public static int W(int original) {
		// For example, on a 640-pixel-wide screen W(107) gives 214.
		return Mathf.RoundToInt(original * (Screen.width/320f));
	}
	
	public static int H(int original) {
		return Mathf.RoundToInt(original * (Screen.height/480f));
	}
	
	public static string Style(string inSize, string inWeight, string inAligment) {
		// Integer division: widths of 640 or more pick the large fonts, so "Small" becomes
		// "Font32LightMiddle"; a 480-wide screen gives 1 and "Font16LightMiddle".
		if((Screen.width / 320) >= 2) {
			if(inSize == "Big") {
				return "Font44" + inWeight + inAligment;
			} else if (inSize == "Small") {
				return "Font32" + inWeight + inAligment;
			}
		} else {
			if(inSize == "Big") {
				return "Font22" + inWeight + inAligment;
			} else if (inSize == "Small") {
				return "Font16" + inWeight + inAligment;
			}
		} 
		// Reached only for sizes other than "Big" and "Small".
		Debug.LogError("Unknown style size");
		return string.Empty;
	}
}

using System;
using UnityEngine;

public class GuiBackground : MonoBehaviour {
  /** Reference to the plane object for the first background image. */
  public GameObject plane1;
  /** Reference to the plane object for the second background image. */
  public GameObject plane2;
  /** Reference to the plane object for the third background image. */
  public GameObject plane3;
  /** Reference to the plane object for the forth background image. */
  public GameObject plane4;
  /** Reference to the plane object for the fifth background image. */
  public GameObject plane5;
  /** Reference to the plane object for the sixth background image. */
  public GameObject plane6;
  /** Alpha value of the first background image. */
  private float alphaFadeValue1 = 1.0f;
  /** Alpha value of the second background image. */
  private float alphaFadeValue2 = 1.0f;
  /** Alpha value of the third background image. */
  private float alphaFadeValue3 = 1.0f;
  /** Alpha value of the forth background image. */
  private float alphaFadeValue4 = 1.0f;
  /** Alpha value of the fifth background image. */
  private float alphaFadeValue5 = 1.0f;
  /** Animation time that drives the crossfade of the background images.
   *  Its start value is picked at random in Awake() from 0, 10, 18, 26, 34 and 40.
   */
  private float timeSinceLoad;
  /** Whether the animation time runs forward (true) or backward (false). */
  bool countDown = true;
  /** Random number that picks the start value of the animation time. */
  float randomNumber;

  void Awake() {
    // Integer Range excludes the maximum, so this yields 0 to 5, one value per start time below.
    randomNumber = UnityEngine.Random.Range(0, 6);
    // Each start time shows one image fully. At 10, plane2 has alpha 1.5 over plane1 at -0.5, and
    // at 40 only plane6 is still visible.
    if (randomNumber == 0) {
      timeSinceLoad = 0;
    } 
    if (randomNumber == 1) {
      timeSinceLoad = 10;
    }
    if (randomNumber == 2) {
      timeSinceLoad = 18;
    }
    if (randomNumber == 3) {
      timeSinceLoad = 26;
    }
    if (randomNumber == 4) {
      timeSinceLoad = 34;
    }
    if (randomNumber == 5) {
      timeSinceLoad = 40;
    }
    if (randomNumber > 2) {
      countDown = true;
    }
    
    // this is for LD, no matter the size of the ipad we are displaying at
    // a 16:9 image.
    this.plane1.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
    this.plane2.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
    this.plane3.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
    this.plane4.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
    this.plane5.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
    this.plane6.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
  }
  
  /**
   *  Method for the alpha fading.
   *
   *  The animation time runs up to 42 seconds and then back down to 0.
   *  Each background image fades out over 4 seconds, two seconds after the previous one.
   */
  void Update() {
    if (Settings.Version == Version.Hd) {
      // In Hd these scales are set again every frame, so they follow orientation changes.
      if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
        // this is for LD, no matter the size of the ipad we are displaying at
        // a 16:9 image.
        this.plane1.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
        this.plane2.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
        this.plane3.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
        this.plane4.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
        this.plane5.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
        this.plane6.transform.localScale = new Vector3(16.8f, 16.8f, 1.0f);
      } else {
        // this is for HD, no matter the size of the ipad we are displaying at
        // a valid coordinate of the ipad screen res, landscape.
        this.plane1.transform.localScale = new Vector3(12.5f, 16.8f, 1.0f);
        this.plane2.transform.localScale = new Vector3(21.8f, 16.8f, 1.0f);
        this.plane3.transform.localScale = new Vector3(21.8f, 16.8f, 1.0f);
        this.plane4.transform.localScale = new Vector3(21.8f, 16.8f, 1.0f);
        this.plane5.transform.localScale = new Vector3(21.8f, 16.8f, 1.0f);
        this.plane6.transform.localScale = new Vector3(21.8f, 16.8f, 1.0f);
      }
    }
    
    
    // The time overshoots 42 or 0 by at most one step before the direction flips.
    if (timeSinceLoad > 42 && countDown ) {
      countDown = false;
    }
    if (timeSinceLoad < 0 && countDown == false ) {
      countDown = true;
    }
    if (countDown) {
      // Clamp01 caps a step at one second, so a long frame cannot skip a whole fade.
      timeSinceLoad += Mathf.Clamp01(Time.deltaTime);
    } else {
      timeSinceLoad -= Mathf.Clamp01(Time.deltaTime);
    }
    
    // Plane N reaches alpha 1 at t = 8N - 4 and alpha 0 at t = 8N. Plane1 fades from 4 to 8 and
    // plane5 from 36 to 40. Values outside 0..1 are passed on unclamped.
    alphaFadeValue1 = 2f - timeSinceLoad/4f;
    alphaFadeValue2 = 4f  -  timeSinceLoad/4f;
    alphaFadeValue3 = 6f -  timeSinceLoad/4f;
    alphaFadeValue4 = 8f -  timeSinceLoad/4f;
    alphaFadeValue5 = 10f -  timeSinceLoad/4f;
        
    //fade for each of the images in seperate
    plane1.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue1);
    plane2.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue2);
    plane3.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue3);
    plane4.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue4);
    plane5.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue5);
  }
}

/*
 * Estimates frames per second from real time, which keeps running when the game's time scale
 * changes, and writes the value to the attached GUI text once per one-second interval.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
  float accum = 0.0f;
  float frames = 0.0f;
  float timeleft;
  float lastSample;
  float gotIntervals = 0.0f;
  float updateInterval = 1.0f;
  float fps = 15;
  int numberOfFpsReadings = 0;
  float sumOfFpsReadings = 0;

  void Start() {
    timeleft = updateInterval;
    lastSample  = Time.realtimeSinceStartup;
  }

  
  private float GetFPS() {
    return fps;
  }

  private bool HasFPS() {
    return (gotIntervals > 2);
  }

  void Update() {
    ++frames;
    float newSample = Time.realtimeSinceStartup;
    float deltaTime = newSample - lastSample;
    lastSample = newSample;
    timeleft -= deltaTime;
    // Averages per-frame rates rather than dividing the frame count by elapsed time: frames of
    // 0.02 s and 0.04 s give (50 + 25) / 2 = 37.5.
    accum += 1f / deltaTime;

    if (timeleft <= 0.0) {
      fps = (accum / (frames));
      timeleft = updateInterval;
      accum = 0.0f;
      frames = 0;
      gotIntervals++;
      
      numberOfFpsReadings++;
      sumOfFpsReadings += fps;

      guiText.text = "FPS: " + fps.ToString("f2");
    }
  }
}

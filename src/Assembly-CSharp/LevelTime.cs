/*
 * Holds one level's time and points, read from a Hashtable whose missing keys become 0 through
 * Convert.
 */
using System;
using System.Collections;

public class LevelTime {
  private int level;
  private float time;
  private int points;

  public LevelTime(Hashtable data) {
    level  = Convert.ToInt32(data["level"]);
    time   = Convert.ToSingle(data["time"]);
    points = Convert.ToInt32(data["points"]);
  }
  public LevelTime() {}

  
  public int  Level {
    get { return level; }
    set { level = value ; }
  }
  public float Time {
    get { return time; }
    set { time = value ; }
  }
  public int Points {
    get { return points; }
    set { points = value ; }
  }
}

/*
 * Holds one level pack's level range and unlock thresholds, built either from explicit values or
 * from a Hashtable of parsed data.
 */
using System;
using System.Collections;

public class LevelPack {
  private int number;
  private string name;
  private int startLevel;
  private int endLevel;
  private int minPlayerLevel;
  private int minTotalPoints;
  private bool locked;

  /// <summary>
  /// name stores the localized text for key, not the key itself; Locked starts false in both
  /// constructors.
  /// </summary>
  public LevelPack(int number, string key, int startLevel, int endLevel, int minPlayerLevel, int minTotalPoints) {
    this.number = number;
    this.name = Loca.Text(key);
    this.startLevel = startLevel;
    this.endLevel = endLevel;
    this.minPlayerLevel = minPlayerLevel;
    this.minTotalPoints = minTotalPoints;
  }
  /// <summary>
  /// Only the four numeric fields are filled, so Number and Name stay at 0 and null until they are
  /// set through their properties.
  /// </summary>
  public LevelPack(Hashtable data) {
    this.Map(data);
  }
  
  public int Number {
    get { return number; }
    set { number = value ; }
  }
  public string Name {
    get { return name; }
    set { name = value ; }
  }
  public int StartLevel {
    get { return startLevel; }
    set { startLevel = value ; }
  }
  public int EndLevel {
    get { return endLevel; }
    set { endLevel = value ; }
  }
  public int MinPlayerLevel {
    get { return minPlayerLevel; }
    set { minPlayerLevel = value ; }
  }
  public int MinTotalPoints {
    get { return minTotalPoints; }
    set { minTotalPoints = value ; }
  }
  public bool Locked {
    get { return locked; }
    set { locked = value ; }
  }

  public void Map(Hashtable data) {
    // A missing key yields null, which Convert.ToInt32 turns into 0; a non-numeric string throws.
    startLevel     = Convert.ToInt32(data["startLevel"]);
    endLevel       = Convert.ToInt32(data["endLevel"]);
    minPlayerLevel = Convert.ToInt32(data["minPlayerLevel"]);
    minTotalPoints = Convert.ToInt32(data["minTotalPoints"]);
  }
}

/*
 * Holds a player's profile, per-level results and experience data. Map fills it from the game's
 * own Hashtable data, and MapFb fills it from social-platform data. Per-level results live in a
 * SortedList keyed by Int32 level number, with LevelTime values. GetBestTime, GetPoints and
 * SetPointsSum all read that list, so one of the two mapping methods must have set it first.
 */
using System;
using System.Collections;

public class User {
  // Id from social platform
  private long id ;
  // First name of the user
  private string firstName;
  // Last name of the user
  private string lastName;
  // Url to the user avatar
  private string picture;
  // Times the user has reached for each level
  private SortedList levelTimes;
  // The users place in leaderboard
  private int place;
  // Points of all levels
  private int levelPointsSum;
  // Points of current level
  private int levelPoints;
  // Best time of current level
  private float bestTime;
  // XP
  private int xp;
  private int xpNew;
  // The actual level of the player
  private int level;
  // The next levelup at level xx
  private int levelUpNext;
  // The last levelup from level xx
  private int levelUpPast;

  public User(){}
  
  public long Id {
    get { return id; }
    set { id = value ; }
  }
  public string FirstName {
    get { return firstName; }
    set { firstName = value ; }
  }
  public string LastName {
    get { return lastName; }
    set { lastName = value ; }
  }
  public string Picture {
    get { return picture; }
    set { picture = value ; }
  }
  public SortedList LevelTimes {
    get { return levelTimes; }
    set { levelTimes = value ; }
  }
  public int Place {
    get { return place; }
    set { place = value ; }
  }
  public int LevelPointsSum {
    get { return levelPointsSum; }
    set { levelPointsSum = value ; }
  }
  public int LevelPoints {
    get { return levelPoints; }
    set { levelPoints = value ; }
  }
  public float BestTime {
    get { return bestTime; }
    set { bestTime = value ; }
  }
  public int Xp {
    get { return xp; }
    set { xp = value ; }
  }
  public int XpNew {
    get { return xpNew; }
    set { xpNew = value ; }
  }
  public int Level {
    get { return level; }
    set { level = value ; }
  }
  public int LevelUpNext {
    get { return levelUpNext; }
    set { levelUpNext = value ; }
  }
  public int LevelUpPast {
    get { return levelUpPast; }
    set { levelUpPast = value ; }
  }
  
  public float GetBestTime(int level)
  {
    // Keys are stored as boxed Int32 by Map, so an int level matches them; a level without an
    // entry returns 0 instead of throwing.
    if (LevelTimes.Contains(level)) {
      LevelTime levelTime = LevelTimes[level] as LevelTime;
      return levelTime.Time;
    } else {
      return 0;
    }
  }

  public int GetPoints(int level) 
  {
    if (LevelTimes.Contains(level)) {
      LevelTime levelTime = LevelTimes[level] as LevelTime;
      return levelTime.Points;
    } else {
      return 0;
    }
  }

  public void SetPointsSum()
  {
    // Recomputes the total from scratch over every stored level; an empty list gives 0.
    LevelPointsSum = 0;
    foreach (DictionaryEntry item in LevelTimes) {
      LevelTime value = item.Value as LevelTime;
      LevelPointsSum += value.Points;
    }
  }

  public void Map(Hashtable data) {
    // Absent keys become 0 or the empty string through Convert. The exception is levelTimes, which
    // is replaced only when the data holds a Hashtable under that key and otherwise keeps its old
    // list.
    id = Convert.ToInt64(data["id"]);
    firstName = Convert.ToString(data["firstName"]);
    lastName = Convert.ToString(data["lastName"]);
    picture = Convert.ToString(data["picture"]);
    Hashtable times = data["levelTimes"] as Hashtable;
    if (times != null) {
      levelTimes = new SortedList();
      foreach (DictionaryEntry item in times) {
        // Each key is converted to Int32 so that lookups with int levels hit it, and each nested
        // Hashtable becomes a LevelTime.
        levelTimes.Add(Convert.ToInt32(item.Key), new LevelTime(item.Value as Hashtable));
      }
    }
    xp = Convert.ToInt32(data["xp"]);
    xpNew = Convert.ToInt32(data["xpNew"]);
    level = Convert.ToInt32(data["level"]);
    levelUpNext = Convert.ToInt32(data["levelUpNext"]);
    levelUpPast = Convert.ToInt32(data["levelUpPast"]);
  }
  
  /**
   * Extended Profile Properties
   * @see https://developers.facebook.com/docs/facebook-login/permissions/v2.4#adding
   */
  public void MapFb(Hashtable data) {
    // Resets levelTimes to an empty list and all experience fields to 0; lastName, place and the
    // point and time fields keep their previous values.
    id = Convert.ToInt64(data["id"]);
    firstName = Convert.ToString(data["first_name"]);
    picture = Convert.ToString(data["pic_square"]);
    levelTimes = new SortedList();
    xp = 0;
    xpNew = 0;
    level = 0;
    levelUpNext = 0;
    levelUpPast = 0;
  }
}

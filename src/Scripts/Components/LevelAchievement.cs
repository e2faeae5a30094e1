/// <summary>
/// Holds three public flags, hasPerfect, hasPoints and hasMaster, all false after construction.
/// </summary>
public class LevelAchievement {

    public bool hasPerfect;
    public bool hasPoints;
    public bool hasMaster;
    
    public LevelAchievement() {}
}

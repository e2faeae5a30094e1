/// <summary>
/// Seven achievement categories for dungeons, packs and players, valued 0 to 6.
/// </summary>
public enum AchieveCategory
{
    DungeonPerfect,
    DungeonPoints,
    DungeonMaster,
    PackUnlock,
    PackMaster,
    PlayerPoints,
    PlayerLevel
}

using System.Collections.Generic;

/// <summary>
/// The achievements of the game and whether each is complete.
/// </summary>
public class AchievementsHandler
{
    public List<AchievementData> achievementDatas = new List<AchievementData>();
}

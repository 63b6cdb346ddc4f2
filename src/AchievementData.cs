/// <summary>
/// An achievement's state; its key is its definition's name.
/// </summary>
public class AchievementData
{
    public AchievementDefinition definition;
    public bool alreadyComplete;

    public string Key => definition.name;
}

using Saving;

/// <summary>
/// One scale of the village and its balance.
/// </summary>
public class ScaleBalance
{
    public ScaleDefinition scale;
    public ScaleBalanceSaveData saveData = new ScaleBalanceSaveData();
}

using Prirorex.Saving;

/// <summary>
/// The player's per-game details, stored as one serialized object.
/// </summary>
public class PlayerGameDetailsData : AbstractSaveData
{
    private PlayerGameDetailsSaveData saveData = new PlayerGameDetailsSaveData();

    /// <summary>
    /// Nothing to keep: SetValues and GetValues are handed the details.
    /// </summary>
    public void Connect(PlayerGameDetails d)
    {
    }

    public void SetValues(PlayerGameDetails d)
    {
        // Keeps the same object, not a copy, so later changes to the details are saved too.
        saveData = d.saveData;
    }

    public void GetValues(PlayerGameDetails d)
    {
        // Hands the loaded object itself to the details.
        d.saveData = saveData;
    }

    public void Save()
    {
        SS.SetSerialized("playerGameDetails", saveData);
    }

    public void Load()
    {
        saveData = SS.GetSerializedOrNew<PlayerGameDetailsSaveData>("playerGameDetails");
    }
}

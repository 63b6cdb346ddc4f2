using Prirorex.Saving;

public class PlayerGameDetailsData : AbstractSaveData
{
    private PlayerGameDetails details;
    private PlayerGameDetailsSaveData saveData = new PlayerGameDetailsSaveData();

    public void Connect(PlayerGameDetails d)
    {
        details = d;
    }

    public void SetValues(PlayerGameDetails d)
    {
        saveData = d.saveData;
    }

    public void GetValues(PlayerGameDetails d)
    {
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

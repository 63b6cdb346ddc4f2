using System.Collections;
using Prirorex.Saving;

/// <summary>
/// The buildings handler holds no state of its own yet, so there is nothing to write.
/// </summary>
public class BuildingHandlerData : AbstractSaveData
{
    public void SetValues(BuildingsHandler h)
    {
    }

    public IEnumerator GetValues(BuildingsHandler h)
    {
        yield break;
    }

    public void Save()
    {
    }

    public void Load()
    {
    }
}

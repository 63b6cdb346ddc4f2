using Prirorex.Saving;

/// <summary>
/// Which elder is current.
/// </summary>
public class ElderDefinitionHandlerData : AbstractSaveData
{
    private int currentElderIndex;

    public void SetValues(ElderDefinitionHandler h)
    {
        currentElderIndex = h.currentElderIndex;
    }

    public void GetValues(ElderDefinitionHandler h)
    {
        h.currentElderIndex = currentElderIndex;
    }

    public void Save()
    {
        SS.SetInt("elder_index", currentElderIndex);
    }

    public void Load()
    {
        // Load fills only this object's field; GetValues must follow before the handler sees it.
        currentElderIndex = SS.GetInt("elder_index");
    }
}

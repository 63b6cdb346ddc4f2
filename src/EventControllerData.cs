using System.Collections;
using Prirorex.Saving;

/// <summary>
/// Whether the apocalypse is on, kept across save and load.
/// </summary>
public class EventControllerData : AbstractSaveData
{
    private bool apocalypseIsOn;

    /// <summary>
    /// Nothing to keep: SetValues and GetValues are handed the controller.
    /// </summary>
    public void Connect(EventController c)
    {
    }

    public void SetValues(EventController c)
    {
        apocalypseIsOn = c.ApocalypseIsOn;
    }

    public IEnumerator GetValues(EventController c)
    {
        c.ApocalypseIsOn = apocalypseIsOn;
        yield break;
    }

    public void Save()
    {
        SS.SetBool("events_apocalypse", apocalypseIsOn);
    }

    public void Load()
    {
        // Fills only this object's flag; GetValues then pushes it to the controller.
        apocalypseIsOn = SS.GetBool("events_apocalypse");
    }

    /// <summary>
    /// Shows the flag held here, which can differ from the controller's until SetValues or
    /// GetValues runs.
    /// </summary>
    public override string ToString() => $"Apocalypse {apocalypseIsOn}";
}

using System.Collections;
using Prirorex.Saving;

public class EventControllerData : AbstractSaveData
{
    private EventController eventController;
    private bool apocalypseIsOn;

    public void Connect(EventController c)
    {
        eventController = c;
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
        apocalypseIsOn = SS.GetBool("events_apocalypse");
    }

    public override string ToString() => $"Apocalypse {apocalypseIsOn}";
}

/*
 * On Awake, clones the child EffectRecapUI once for each test event, fills each clone in preview
 * mode, then hides the template.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class EffectRecapUI_Tester : GameUIElement
{

    public EventDefinition[] testEvents;
    void Awake()
    {
        var template = this.GetComponentInChildren<EffectRecapUI>();
        foreach(var def in testEvents)
        {
            template.Clone().SetEffectsFromEvent(def, false);
        }
        template.SetActive(false);
    }
}

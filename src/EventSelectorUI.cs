using UnityEngine;

public class EventSelectorUI : GameUIElement
{
    public void SetSelectors(EventDefinition eventDef)
    {
        // The title is set even when the event's logic prefab has no EventSelector; an item is
        // added only when one is found.
        EventSelector selector = EventController.LoadEventLogicPrefab(eventDef).GetComponent<EventSelector>();

        InfoContainerUI infoContainerUI = GetComponent<InfoContainerUI>();
        infoContainerUI.SetTitle("selector", "info_event_selector", true);
        if (selector != null)
        {
            UnityEngine.Sprite gameDefSprite = SpritesHandler.Instance.GetGameDefinitionSprite(selector.DefinitionType);
            // NumberText comes first and any TooltipParams follow, so both LocKeys get the same
            // argument order: NumberText "3" with params ["a"] gives ["3","a"].
            System.Collections.Generic.List<string> locStrings = new()
            {
                selector.NumberText
            };

            if (selector.TooltipParams != null)
            {
                locStrings.AddRange(selector.TooltipParams);
            }

            infoContainerUI.AddItem(gameDefSprite, new LocKey(selector.Key, locStrings.ToArray()), new LocKey(selector.TooltipKey, locStrings.ToArray()), 0);
        }
    }
}

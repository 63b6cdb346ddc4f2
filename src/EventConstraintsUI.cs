/*
 * Fills an InfoContainerUI with an event's requirements and counts the rows. Rows come from the
 * minimum pip count and from the EventConstraint components of the event's logic prefab. When none
 * of those is a pip constraint, a row comes from the pip filters of a PipoEventSelector.
 */
using Cat;
using UnityEngine;

public class EventConstraintsUI : GameUIElement
{
    /// <summary>
    /// Number of rows added by the last SetConstraints call.
    /// </summary>
    public int NConstraints;

    private InfoContainerUI infoUI;

    /// <summary>
    /// Rebuilds the requirement list for an event and counts the rows in NConstraints. The count is
    /// reset here, and SetTitle clears the items.
    /// </summary>
    public void SetConstraints(EventDefinition eventDef)
    {
        NConstraints = 0;
        if (this.infoUI == null) this.infoUI = this.GetComponent<InfoContainerUI>();
        EventConstraint[] constraints = EventController.LoadEventLogicPrefab(eventDef).GetComponentsInChildren<EventConstraint>();

        this.infoUI.SetTitle("constraint", "info_event_constraint", true);
        // Only minimums of five or more get a row; an event that needs 4 pips shows none.
        if (eventDef.requiredMinPips >= 5)
        {
            this.infoUI.AddItemWPrefix(SpritesHandler.Instance.GetGeneralIcon("pip_adult"),
                new LocKey("constraint_base_minpips", eventDef.requiredMinPips.ToString()));
            NConstraints++;
        }

        bool hasPipConstraint = false;
        for (int i = 0; i < constraints.Length; i++)
        {
            string constraintText = constraints[i].Text;
            // Constraints marked SkipAgepedia, or with empty text, are neither shown nor counted.
            if (!constraints[i].SkipAgepedia && !constraintText.IsNullOrEmpty())
            {
                if (constraints[i] is HasPipsEventConstraint)
                {
                    hasPipConstraint = true;
                }
                infoUI.AddItemWPrefix(constraints[i].Sprite, LocKey.RAW(constraints[i].Text), LocKey.RAW(constraints[i].TooltipText));
                NConstraints++;
            }
        }
        // Without a listed pip constraint, a requirement is built from the selector's pip filters
        // with both counts set to 1. It is added and counted only when that produces text.
        if (!hasPipConstraint)
        {
            EventSelector evS = eventDef.EventLogicPrefab.GetComponent<EventSelector>();
            if (evS != null)
            {
                if (evS is PipoEventSelector pipoSel)
                {
                    string text = HasPipsEventConstraint.PipConstraintText(1, 1, pipoSel.pipSelectionFilters);
                    if (!text.IsNullOrEmpty())
                    {
                        string tooltipText = HasPipsEventConstraint.PipConstraintTooltipText(1, 1, pipoSel.pipSelectionFilters);
                        Sprite sprite = HasPipsEventConstraint.PipConstraintSprite(pipoSel.pipSelectionFilters);
                        infoUI.AddItemWPrefix(sprite, LocKey.RAW(text), LocKey.RAW(tooltipText));
                        NConstraints++;
                    }
                }
            }

        }
    }
}

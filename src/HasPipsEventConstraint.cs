using System.Linq;
using Cat.Localization;
using UnityEngine;

/// <summary>
/// The event needs from minPips to maxPips pips that pass the filters.
/// </summary>
public class HasPipsEventConstraint : EventConstraint
{
    /// <summary>
    /// Both default to 1, so a new constraint asks for exactly one pip.
    /// </summary>
    public int minPips = 1;
    public int maxPips = 1;
    public PipSelectionFilters filters = new PipSelectionFilters();

    public override Sprite Sprite => PipConstraintSprite(filters);
    public override string Text => PipConstraintText(minPips, maxPips, filters);
    public override string TooltipText => PipConstraintTooltipText(minPips, maxPips, filters);

    /// <summary>
    /// Empty when the filters ask for nothing.
    /// </summary>
    public static string PipConstraintText(int min, int max, PipSelectionFilters filters) => PipText("constraint_pips", min, max, filters);

    /// <summary>
    /// Same rules as PipConstraintText, with the tooltip text key.
    /// </summary>
    public static string PipConstraintTooltipText(int min, int max, PipSelectionFilters filters) => PipText("tp_constraint_pips", min, max, filters);

    private static string PipText(string key, int min, int max, PipSelectionFilters filters)
    {
        // Null or traitless filters give empty text even when min and max are set.
        if (filters == null || filters.traits.Count == 0)
            return "";
        // Trait names are joined with ", " and no brackets, so two traits read "A, B".
        return LocalizationEngine.GetText(key, min.ToString(), max.ToString(), filters.traits.Select(t => t.GetPrettyName()).ToJoinedString("", "", ", "));
    }

    public static Sprite PipConstraintSprite(PipSelectionFilters filters)
    {
        // Only the first trait's icon counts; if it has none, the general icon is used even when
        // later traits have one.
        if (filters != null && filters.traits.Count > 0 && filters.traits[0].Icon != null)
            return filters.traits[0].Icon;
        return SpritesHandler.Instance.GetGeneralIcon("pip_adult");
    }
}

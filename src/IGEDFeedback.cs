/*
 * Feedback view of a game element definition: lock state, description, icon and name.
 */
using UnityEngine;

public interface IGEDFeedback
{
    bool IsUnknown();
    bool IsUnlocked();
    string GetDescription();
    Sprite SpecificIcon { get; }
    GameElementDefinition GDef { get; }
    string GetPrettyName(bool forceNoColor = false);
}

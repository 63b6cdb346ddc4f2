using UnityEngine;

/// <summary>
/// A group of elements the controller moves through; it is enabled while it has the focus.
/// </summary>
public class InputFocusGroupNonGeneric : MonoBehaviour
{
    public static bool manualFocus;

    protected virtual void Awake()
    {
        FocusGroupStatics.AllGroups.Add(this);
        // Every group starts disabled; only StartFocusing turns one on.
        enabled = false;
    }

    protected virtual void OnDestroy()
    {
        FocusGroupStatics.AllGroups.Remove(this);
        if (FocusGroupStatics.CurrentlyFocused == this)
            FocusGroupStatics.CurrentlyFocused = null;
    }

    public void StartFocusing()
    {
        // Only one group holds focus at a time: the previous one is stopped, which disables it.
        if (FocusGroupStatics.CurrentlyFocused != null && FocusGroupStatics.CurrentlyFocused != this)
            FocusGroupStatics.CurrentlyFocused.StopFocusing();
        enabled = true;
        FocusGroupStatics.CurrentlyFocused = this;
        // lastFocusGroup is cleared neither by StopFocusing nor by OnDestroy.
        StaticInput.lastFocusGroup = this;
    }

    public void StopFocusing()
    {
        enabled = false;
        if (FocusGroupStatics.CurrentlyFocused == this)
            FocusGroupStatics.CurrentlyFocused = null;
    }
}

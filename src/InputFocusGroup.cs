using UnityEngine;

/// <summary>
/// A focus group of T elements; Selected is the element the focus is on.
/// </summary>
public class InputFocusGroup<T> : InputFocusGroupNonGeneric where T : MonoBehaviour
{
    public static bool isLerping;

    public T Selected;

    public void StartFocusing(T btn)
    {
        StartFocusing();
        if (btn != null)
            Selected = btn;
    }
}

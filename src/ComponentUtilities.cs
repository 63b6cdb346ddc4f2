using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers for game objects and components.
/// </summary>
public static class ComponentUtilities
{
    /// <summary>
    /// Sets the object active only when that changes something.
    /// </summary>
    public static void SetActiveFast(this GameObject go, bool active)
    {
        if (go.activeSelf != active)
            go.SetActive(active);
    }

    public static void SetActive(this Component c, bool active) => c.gameObject.SetActiveFast(active);

    public static T GetOrAddComponent<T>(this Component c) where T : Component
    {
        T component = c.GetComponent<T>();
        return component != null ? component : c.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// A copy of the component's object, under the same parent.
    /// </summary>
    public static T Clone<T>(this T c) where T : Component => Object.Instantiate(c);

    public static void AssignSprite(this Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }
}

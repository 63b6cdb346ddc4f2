using UnityEngine;

/// <summary>
/// A menu button, which the player can use while it is interactable.
/// </summary>
public class AbstractMenuButton : MonoBehaviour
{
    public bool interactable = true;

    public void SetInteractable(bool interactable, bool animate)
    {
        this.interactable = interactable;
    }
}

using UnityEngine;

/// <summary>
/// A UI element that answers to an input.
/// </summary>
public class InteractableUIElement : MonoBehaviour
{
    public GameInput GameInput;
}

using UnityEngine;

/// <summary>
/// An element of the game world.
/// </summary>
public class GameVisualElement : MonoBehaviour
{
    public Transform tr => transform;

    public virtual void SetPos(Vector3 p, bool moving = false)
    {
        transform.position = p;
    }
}

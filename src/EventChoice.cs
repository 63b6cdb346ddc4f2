using UnityEngine;

/// <summary>
/// A choice of an event; its child effects apply when it is taken.
/// </summary>
public class EventChoice : MonoBehaviour
{
    public bool Mystery;
}

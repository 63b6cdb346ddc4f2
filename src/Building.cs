using UnityEngine;

/// <summary>
/// A building on the map.
/// </summary>
public class Building : MonoBehaviour
{
    public bool isAnimatingAction;
}

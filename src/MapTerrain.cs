using UnityEngine;

/// <summary>
/// A terrain cell of the map.
/// </summary>
public class MapTerrain : MonoBehaviour
{
    public Transform tr => transform;
}

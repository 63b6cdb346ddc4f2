using UnityEngine;

/// <summary>
/// A creature on the map. Its position is kept in pos, which the transform shows.
/// </summary>
public class Creature : MonoBehaviour
{
    public Vector3 pos;

    public Transform tr => transform;

    public void SetPos(Vector3 p, bool moving)
    {
        pos = p;
        transform.position = p;
    }
}

using UnityEngine;

/// <summary>
/// Keeps the smooth position and snaps the transform to whole pixels (64 per unit).
/// </summary>
public class PixelTransform : MonoBehaviour
{
    public const float PIXELS_PER_UNIT = 64f;

    public Vector3 smoothPos;

    public void SetPos(Vector3 p, bool moving)
    {
        smoothPos = p;
        transform.position = new Vector3(Mathf.Round(p.x * PIXELS_PER_UNIT) / PIXELS_PER_UNIT, Mathf.Round(p.y * PIXELS_PER_UNIT) / PIXELS_PER_UNIT, p.z);
    }
}

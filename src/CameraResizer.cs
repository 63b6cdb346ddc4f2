using UnityEngine;

/// <summary>
/// Sets the main camera's orthographic size.
/// </summary>
public class CameraResizer
{
    private Camera camera;

    public CameraResizer(Camera camera)
    {
        this.camera = camera;
    }

    public void SetOrthoSize(float size, bool immediate = false)
    {
        camera.orthographicSize = size;
    }

    public float GetOrthoSize() => camera.orthographicSize;
}

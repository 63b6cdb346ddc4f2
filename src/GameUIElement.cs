using UnityEngine;

/// <summary>
/// An element of the UI. It is shown while its object is active.
/// </summary>
public class GameUIElement : MonoBehaviour
{
    private PixelTransform _pixelTransform;

    public PixelTransform pixelTransform => _pixelTransform ??= this.GetOrAddComponent<PixelTransform>();

    public virtual void Awake()
    {
        pixelTransform.smoothPos = transform.position;
    }

    protected virtual void OnEnable()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActiveFast(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActiveFast(false);
    }

    public bool IsShown() => gameObject.activeSelf;

    public Vector2 GetAnchoredPos() => transform.position;

    public void SetPos(Vector3 p, bool moving)
    {
        pixelTransform.SetPos(p, moving);
    }
}

/// <summary>
/// Show and hide with forced variants, plus a target transform.
/// </summary>
public interface IHideable
{
    void Show();

    void Hide();

    void ForceShown();

    void ForceHidden();

    void SetTarget(UnityEngine.Transform targetTr);
}

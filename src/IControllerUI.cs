/// <summary>
/// UI that reacts when the active input system changes.
/// </summary>
public interface IControllerUI
{
    void OnChangeInputSystem();
}

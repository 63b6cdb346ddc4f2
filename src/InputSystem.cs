/// <summary>
/// Active input mode: MouseAndKeyboard as the default 0, or Controller.
/// </summary>
public enum InputSystem
{
    MouseAndKeyboard,
    Controller,
}

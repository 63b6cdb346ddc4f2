using UnityEngine;

/// <summary>
/// Screen-space helpers for the UI.
/// </summary>
public static class UIUtils
{
    public static float CURRENT_UI_SCALE = 1f;

    public static bool MouseIsOnScreen => StaticInput.IsMouseOnScreen();

    public static Vector3 CursorScreenPos => Input.mousePosition;

    /// <summary>
    /// Whether the pointer is over a UI element. The UI has no hit-testable layout here, so the
    /// pointer is always over the game.
    /// </summary>
    public static bool IsOnGUI() => false;
}

// Stand-in for the Steam client API: the gamepad text input's modes and its dismissed result.
namespace Steamworks
{
    public enum EGamepadTextInputMode
    {
        k_EGamepadTextInputModeNormal = 0
    }

    public enum EGamepadTextInputLineMode
    {
        k_EGamepadTextInputLineModeSingleLine = 0
    }

    public struct GamepadTextInputDismissed_t
    {
        public bool m_bSubmitted;
        public uint m_unSubmittedText;
    }
}

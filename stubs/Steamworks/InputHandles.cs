// Stand-in for the Steam client API: Steam Input handles for controllers, action sets and actions.
namespace Steamworks
{
    public struct InputHandle_t
    {
        public ulong m_InputHandle;
    }

    public struct InputActionSetHandle_t
    {
        public ulong m_InputActionSetHandle;

        public static bool operator ==(InputActionSetHandle_t x, InputActionSetHandle_t y)
        {
            return x.m_InputActionSetHandle == y.m_InputActionSetHandle;
        }

        public static bool operator !=(InputActionSetHandle_t x, InputActionSetHandle_t y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is InputActionSetHandle_t handle && this == handle;
        }

        public override int GetHashCode()
        {
            return m_InputActionSetHandle.GetHashCode();
        }
    }

    public struct InputDigitalActionHandle_t
    {
        public ulong m_InputDigitalActionHandle;
    }

    public struct InputAnalogActionHandle_t
    {
        public ulong m_InputAnalogActionHandle;
    }
}

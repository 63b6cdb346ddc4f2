// Stand-in for the Steam client API: the state of a Steam Input action.
namespace Steamworks
{
    public struct InputDigitalActionData_t
    {
        public byte bState;
        public byte bActive;
    }

    public struct InputAnalogActionData_t
    {
        public float x;
        public float y;
        public byte bActive;
    }
}

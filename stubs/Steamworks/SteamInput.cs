// Stand-in for the Steam client API: Steam Input, with one virtual controller the host plugs in.
using System;
using System.Collections.Generic;
using System.IO;

namespace Steamworks
{
    public static class SteamInput
    {
        private static readonly List<string> names = new List<string>();
        private static readonly Dictionary<string, bool> digital = new Dictionary<string, bool>();
        private static readonly Dictionary<string, (float x, float y)> analog = new Dictionary<string, (float, float)>();
        private static readonly Dictionary<string, EInputActionOrigin[]> origins = new Dictionary<string, EInputActionOrigin[]>();
        private static readonly Dictionary<ulong, InputActionSetHandle_t> activeSets = new Dictionary<ulong, InputActionSetHandle_t>();
        private static ulong plugged;
        private static ulong lastController;

        // Test read: the four speeds of the last TriggerVibrationExtended.
        public static ushort[] LastVibration;

        public static bool Init(bool bExplicitlyCallRunFrame)
        {
            return true;
        }

        public static bool ShowBindingPanel(InputHandle_t inputHandle)
        {
            Console.WriteLine($"[Steam Input] Binding panel shown for controller {inputHandle.m_InputHandle}");
            return true;
        }

        public static InputActionSetHandle_t GetActionSetHandle(string pszActionSetName)
        {
            return new InputActionSetHandle_t { m_InputActionSetHandle = HandleOf(pszActionSetName) };
        }

        public static InputDigitalActionHandle_t GetDigitalActionHandle(string pszActionName)
        {
            return new InputDigitalActionHandle_t { m_InputDigitalActionHandle = HandleOf(pszActionName) };
        }

        public static InputAnalogActionHandle_t GetAnalogActionHandle(string pszActionName)
        {
            return new InputAnalogActionHandle_t { m_InputAnalogActionHandle = HandleOf(pszActionName) };
        }

        public static int GetConnectedControllers(InputHandle_t[] handlesOut)
        {
            if (plugged == 0)
                return 0;
            handlesOut[0] = new InputHandle_t { m_InputHandle = plugged };
            return 1;
        }

        public static void ActivateActionSet(InputHandle_t inputHandle, InputActionSetHandle_t actionSetHandle)
        {
            activeSets[inputHandle.m_InputHandle] = actionSetHandle;
        }

        // Test read: the action set last activated on that controller.
        public static InputActionSetHandle_t GetCurrentActionSet(InputHandle_t inputHandle)
        {
            return activeSets.TryGetValue(inputHandle.m_InputHandle, out InputActionSetHandle_t set) ? set : default;
        }

        public static InputDigitalActionData_t GetDigitalActionData(InputHandle_t inputHandle, InputDigitalActionHandle_t digitalActionHandle)
        {
            if (!IsPlugged(inputHandle))
                return default;
            digital.TryGetValue(NameOf(digitalActionHandle.m_InputDigitalActionHandle), out bool pressed);
            return new InputDigitalActionData_t { bState = (byte)(pressed ? 1 : 0), bActive = 1 };
        }

        public static InputAnalogActionData_t GetAnalogActionData(InputHandle_t inputHandle, InputAnalogActionHandle_t analogActionHandle)
        {
            if (!IsPlugged(inputHandle))
                return default;
            analog.TryGetValue(NameOf(analogActionHandle.m_InputAnalogActionHandle), out (float x, float y) axes);
            return new InputAnalogActionData_t { x = axes.x, y = axes.y, bActive = 1 };
        }

        public static int GetDigitalActionOrigins(InputHandle_t inputHandle, InputActionSetHandle_t actionSetHandle, InputDigitalActionHandle_t digitalActionHandle, EInputActionOrigin[] originsOut)
        {
            return CopyOrigins(inputHandle, digitalActionHandle.m_InputDigitalActionHandle, originsOut);
        }

        public static int GetAnalogActionOrigins(InputHandle_t inputHandle, InputActionSetHandle_t actionSetHandle, InputAnalogActionHandle_t analogActionHandle, EInputActionOrigin[] originsOut)
        {
            return CopyOrigins(inputHandle, analogActionHandle.m_InputAnalogActionHandle, originsOut);
        }

        // XBoxOne_A gives ".../xbox_button_a.png", SteamDeck_A ".../sd_button_a.png"; None gives "".
        public static string GetGlyphPNGForActionOrigin(EInputActionOrigin eOrigin, ESteamInputGlyphSize eSize, uint unFlags)
        {
            if (eOrigin == EInputActionOrigin.k_EInputActionOrigin_None)
                return "";
            string[] parts = eOrigin.ToString().Split('_');
            string pad = parts[2] == "XBoxOne" ? "xbox" : "sd";
            return Path.Combine(AppContext.BaseDirectory, "Steamworks", "Glyphs", $"{pad}_button_{parts[3].ToLowerInvariant()}.png");
        }

        public static void TriggerVibrationExtended(InputHandle_t inputHandle, ushort usLeftSpeed, ushort usRightSpeed, ushort usLeftTriggerSpeed, ushort usRightTriggerSpeed)
        {
            LastVibration = new[] { usLeftSpeed, usRightSpeed, usLeftTriggerSpeed, usRightTriggerSpeed };
        }

        // Host call: plugs in the virtual controller (if none is) and returns its handle.
        public static InputHandle_t PlugVirtualController()
        {
            if (plugged == 0)
                plugged = ++lastController;
            return new InputHandle_t { m_InputHandle = plugged };
        }

        // Host call: unplugs it; its buttons, axes and origins are forgotten.
        public static void UnplugVirtualController()
        {
            plugged = 0;
            digital.Clear();
            analog.Clear();
            origins.Clear();
            activeSets.Clear();
        }

        public static void SetDigitalAction(string actionName, bool pressed)
        {
            digital[actionName] = pressed;
        }

        public static void SetAnalogAction(string actionName, float x, float y)
        {
            analog[actionName] = (x, y);
        }

        public static void SetActionOrigins(string actionName, params EInputActionOrigin[] actionOrigins)
        {
            origins[actionName] = actionOrigins;
        }

        private static ulong HandleOf(string name)
        {
            if (!names.Contains(name))
                names.Add(name);
            return (ulong)names.IndexOf(name) + 1;
        }

        private static string NameOf(ulong handle)
        {
            return handle > 0 && handle <= (ulong)names.Count ? names[(int)handle - 1] : "";
        }

        private static bool IsPlugged(InputHandle_t inputHandle)
        {
            return plugged != 0 && inputHandle.m_InputHandle == plugged;
        }

        private static int CopyOrigins(InputHandle_t inputHandle, ulong action, EInputActionOrigin[] originsOut)
        {
            if (!IsPlugged(inputHandle) || !origins.TryGetValue(NameOf(action), out EInputActionOrigin[] set))
                return 0;
            int count = Math.Min(set.Length, originsOut.Length);
            Array.Copy(set, originsOut, count);
            return count;
        }
    }
}

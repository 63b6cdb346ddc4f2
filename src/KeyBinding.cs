using System.Collections.Generic;

/// <summary>
/// The key bound to one input, per input system.
/// </summary>
public class KeyBinding
{
    private Dictionary<InputSystem, SharedKey> keys = new Dictionary<InputSystem, SharedKey>();

    public SharedKey GetKey(InputSystem system)
    {
        keys.TryGetValue(system, out SharedKey key);
        return key;
    }

    public void SetKey(InputSystem system, SharedKey key)
    {
        keys[system] = key;
    }
}

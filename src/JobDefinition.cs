using UnityEngine;

public class JobDefinition : GameElementDefinition
{
    /// <summary>
    /// Clears locked whatever its prior state; notify only adds a log line.
    /// </summary>
    public void DirectUnlock(bool notify)
    {
        locked = false;
        if (notify)
            Debug.Log($"[Job] Unlocked {name}");
    }
}

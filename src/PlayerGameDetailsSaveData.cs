using System;

[Serializable]
public class PlayerGameDetailsSaveData
{
    public const int CURRENT_SAVE_VERSION = 1;

    /// <summary>
    /// A new object always claims the current version.
    /// </summary>
    public int saveVersion = CURRENT_SAVE_VERSION;
}

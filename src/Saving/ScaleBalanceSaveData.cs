using System;

namespace Saving
{
    /// <summary>
    /// A scale's saved balance.
    /// </summary>
    [Serializable]
    public class ScaleBalanceSaveData
    {
        public int balance;

        public override string ToString() => $"balance {balance}";
    }
}

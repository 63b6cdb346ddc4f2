public enum PulseType
{
    /// <summary>
    /// The only named value, and also the default zero.
    /// </summary>
    Neutral
}

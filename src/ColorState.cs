/// <summary>
/// Six colour states numbered 0 to 5, with Default as the zero value.
/// </summary>
public enum ColorState {
    Default,
    Good,
    Bad,
    Disabled,
    Enabled,
    GrayedOut,
}

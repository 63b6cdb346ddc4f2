/// <summary>
/// Five grid layouts: Square as the default, then Ortho and three Ortho_Big variants.
/// </summary>
public enum GridLayout
{
    Square,
    Ortho,
    Ortho_Big,
    Ortho_Big_Corrected,
    Ortho_Big_Really_Corrected,
}

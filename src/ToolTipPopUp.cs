/// <summary>
/// The tooltip on screen; a refresh reads its text again, e.g. after the glyphs changed.
/// </summary>
public class ToolTipPopUp
{
    public OhTooltip shownTooltip;
    public string text = "";

    public void RefreshTooltip()
    {
        text = shownTooltip != null ? shownTooltip.text : "";
    }
}

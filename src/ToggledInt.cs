/// <summary>
/// A value shown only when toggled on.
/// </summary>
public struct ToggledInt
{
    public bool toggle;
    public int value;

    public ToggledInt(bool toggle, int value)
    {
        this.toggle = toggle;
        this.value = value;
    }
}

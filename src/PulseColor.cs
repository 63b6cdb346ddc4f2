/// <summary>
/// No values are named, so default(PulseColor) is an unnamed zero.
/// </summary>
public enum PulseColor
{
}

/// <summary>
/// No values are named, so default(AnimChoice) is an unnamed zero.
/// </summary>
public enum AnimChoice
{
}

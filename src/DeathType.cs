/// <summary>
/// Two death kinds: Death as the default 0 and Disappear as 1.
/// </summary>
public enum DeathType
{
    Death,
    Disappear
}

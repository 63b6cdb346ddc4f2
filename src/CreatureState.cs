/// <summary>
/// Three creature states; Normal is 0 and so the default value.
/// </summary>
public enum CreatureState
{
    Normal,
    Dead,
    Busy
}

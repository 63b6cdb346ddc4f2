/// <summary>
/// Four controller families, Xbox through Steam, numbered 0 to 3.
/// </summary>
public enum ControllerType
{
    Xbox,
    Joycon,
    PlayStation,
    Steam
}

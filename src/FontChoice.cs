/// <summary>
/// Three font options, Default, Accessible and OpenDyslexic, numbered 0 to 2.
/// </summary>
public enum FontChoice
{
    Default,
    Accessible,
    OpenDyslexic
}

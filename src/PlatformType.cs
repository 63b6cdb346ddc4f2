/// <summary>
/// Steam is first, so default(PlatformType) is Steam.
/// </summary>
public enum PlatformType
{
    Steam,
    Fake
}

/// <summary>
/// Two damage kinds; Physical is the zero value and so the default.
/// </summary>
public enum DamageType
{
    Physical,
    Fire
}

/// <summary>
/// Three modifier kinds: damage resistance, road and storage, numbered 0 to 2.
/// </summary>
public enum ModifierType
{
    Damage_Resistance,
    Road_Mod,
    Storage_Mod
}

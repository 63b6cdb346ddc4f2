/// <summary>
/// Requires no members, so any class can implement it.
/// </summary>
public interface ISaveData
{
}

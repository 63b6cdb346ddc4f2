/// <summary>
/// Object whose persisted state is exposed through a single SaveData property.
/// </summary>
public interface ISaveable
{
    ISaveData SaveData { get; }
}

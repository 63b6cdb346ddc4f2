/// <summary>
/// Contract for anything that can be reset through a single Clear call.
/// </summary>
public interface IClearable
{
    void Clear();
}

/// <summary>
/// Holds a value that an iterator hands back to its caller.
/// </summary>
public class Pointer<T>
{
    public T reference;

    public void Set(T value)
    {
        reference = value;
    }
}

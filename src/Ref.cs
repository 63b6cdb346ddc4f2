/// <summary>
/// A cached reference; isNull until set, and again once the referenced engine object is gone.
/// </summary>
public struct Ref<T>
{
    public T reference;

    public bool isNull => reference is UnityEngine.Object o ? o == null : reference == null;

    public void Set(T value)
    {
        reference = value;
    }
}

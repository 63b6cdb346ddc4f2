/// <summary>
/// Modifiers that register and unregister; the generic form transforms a parameter's value.
/// </summary>
public interface IGameModifier { void Register(); void Unregister(); }
public interface IGameModifier<T> {
    void Register(); GameParameter<T> Parameter { get; }
    T Apply(T fromValue);
}

/// <summary>
/// Anything exposing a read-only string through Text.
/// </summary>
public interface IText {
    string Text { get; }
}

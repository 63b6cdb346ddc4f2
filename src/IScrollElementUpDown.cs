/// <summary>
/// Element stepped backward or forward through OnPrevious and OnNext.
/// </summary>
public interface IScrollElementUpDown
{
    void OnPrevious();

    void OnNext();
}

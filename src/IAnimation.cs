/// <summary>
/// Animation stepped per frame with a shared frame index, plus a timer query.
/// </summary>
public interface IAnimation {
    void TickNextFrame(float time, int sharedFrameIndex);
    float GetTimer(float time);
}

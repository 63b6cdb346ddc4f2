// Stand-in for TouchKit's TKPinchRecognizer: reports a pinch's change of scale.
using System;

public class TKPinchRecognizer : TKAbstractGestureRecognizer
{
    public float deltaScale;

    public event Action<TKPinchRecognizer> gestureRecognizedEvent;

    internal void Recognize(float delta)
    {
        deltaScale = delta;
        gestureRecognizedEvent?.Invoke(this);
    }
}

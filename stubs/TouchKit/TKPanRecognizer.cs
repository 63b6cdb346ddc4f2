// Stand-in for TouchKit's TKPanRecognizer: reports a pan's movement.
using System;
using UnityEngine;

public class TKPanRecognizer : TKAbstractGestureRecognizer
{
    public Vector2 deltaTranslation;

    public event Action<TKPanRecognizer> gestureRecognizedEvent;

    internal void Recognize(Vector2 delta)
    {
        deltaTranslation = delta;
        gestureRecognizedEvent?.Invoke(this);
    }
}

// Stand-in for TouchKit's TouchKit: keeps the recognizers; the host delivers pinches and pans to them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
    private static readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer) => recognizers.Add(recognizer);

    public static void removeAllGestureRecognizers() => recognizers.Clear();

    // Host calls.
    public static void DeliverPinch(float deltaScale)
    {
        foreach (TKPinchRecognizer r in recognizers.OfType<TKPinchRecognizer>().ToArray()) r.Recognize(deltaScale);
    }

    public static void DeliverPan(Vector2 deltaTranslation)
    {
        foreach (TKPanRecognizer r in recognizers.OfType<TKPanRecognizer>().ToArray()) r.Recognize(deltaTranslation);
    }
}

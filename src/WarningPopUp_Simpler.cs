/*
 * A UI marker that, while shown, bobs between its rest position and a point 10 units along
 * direction, or holds still at rest when the animation is off. Show and Hide switch the component
 * and its three images together, so Update runs only while the marker is visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class WarningPopUp_Simpler : GameUIElement
{

    public Image bgUI;
    public Image arrowUI;
    public Image iconUI;

    public Vector2 startPos;

    public bool upDownAnimEnabled = true;
    public Vector2 direction = Vector2.up;

    /// <summary>
    /// Swaps the bob's end points: when false the bob starts at the offset point (t = 0 gives
    /// start), when true it starts at the rest position.
    /// </summary>
    public bool inverted = false;
    /// <summary>
    /// Accumulated phase. PingPong(t, 1) goes 0 to 1 and back, so one full bob takes 2 / speed
    /// seconds; at speed 2 that is 1 second.
    /// </summary>
    float t=0;

    public override void Show()
    {
        enabled = true;
        bgUI.enabled = true;
        arrowUI.enabled = true;
        iconUI.enabled = true;
    }
    
    public override void Hide()
    {
        enabled = false;
        bgUI.enabled = false;
        arrowUI.enabled = false;
        iconUI.enabled = false;
    }

    Vector2 end { get { return startPos; } }
    Vector2 start { get { return startPos + direction * 10; } }

    public override void Awake()
    {
        // The rest position is captured once, from the anchored position the marker has at Awake.
        startPos = GetAnchoredPos();
        base.Awake();
    }

    void Update () 
    {
        float speed = GConfig.I.upDownPopUpSpeed;

        Vector3 targetPos = pixelTransform.smoothPos;
        if (upDownAnimEnabled)
        {
            t += Time.deltaTime * speed;
            if (!inverted)
                targetPos = Vector3.Lerp(start, end, Mathf.PingPong(t, 1));
            else
                targetPos = Vector3.Lerp(end, start, Mathf.PingPong(t, 1));

            SetPos(targetPos, true);
        }
        else
        {
            // With the animation off, the marker rests at its rest position.
            targetPos = end;
            SetPos(targetPos, false);
        }
    }
}

using UnityEngine;

/// <summary>
/// An option's value within its range; it starts at the minimum.
/// </summary>
public class FloatOption
{
    public float min;
    public float max;
    private float value;

    public FloatOption(float min, float max)
    {
        this.min = min;
        this.max = max;
        value = min;
    }

    public float Value
    {
        get => value;
        set => this.value = Mathf.Clamp(value, min, max);
    }
}

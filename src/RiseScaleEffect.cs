/// <summary>
/// Raises or lowers a scale, for good or for a time.
/// </summary>
public class RiseScaleEffect : EventEffect, IRiseScaleEffect
{
    public ScaleDefinition scaleDef;
    /// <summary>
    /// AddScale leaves this as it was.
    /// </summary>
    public ResourceType affectedScaleGem;

    public ScaleDefinition ScaleDef => scaleDef;
    /// <summary>
    /// value is inherited from EventEffect, which AddScale writes.
    /// </summary>
    public int ScaleValue => value;
    public ResourceType AffectedScaleGem => affectedScaleGem;

    public void AddScale(ScaleDefinition scale, int value, bool isGood, bool isTemporary = false)
    {
        scaleDef = scale;
        this.value = value;
        // isTemporary picks the Temp form of either direction, so good and temporary gives
        // ScaleRiseTemp.
        if (isGood)
            EffectType = isTemporary ? EffectType.ScaleRiseTemp : EffectType.ScaleRise;
        else
            EffectType = isTemporary ? EffectType.ScaleLowerTemp : EffectType.ScaleLower;
    }
}

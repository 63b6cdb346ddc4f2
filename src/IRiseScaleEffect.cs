/// <summary>
/// Effect exposing the scale, value and gem it changes, and a way to add scales.
/// </summary>
public interface IRiseScaleEffect
{
    ScaleDefinition ScaleDef { get; }
    int ScaleValue { get; }
    ResourceType AffectedScaleGem { get; }

    void AddScale(ScaleDefinition scale, int value, bool isGood, bool isTemporary = false);
}

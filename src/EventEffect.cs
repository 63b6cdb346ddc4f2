using UnityEngine;

/// <summary>
/// One effect of an event. Its texts come from its EffectType: "event_effect_{type}", with
/// "result_" and "tp_" before it.
/// </summary>
public class EventEffect : MonoBehaviour
{
    public EffectType EffectType;
    public bool IsOptional;
    public int value;
    public bool IsMergeSource;
    public bool IsMergedInSelectionOnly;
    public string[] TooltipParams = new string[1];
    public string[] MergedTooltipParams;
    public float ChancePerTarget = 1f;
    public GameDefinitionType SelectionType;

    public bool IsScaleEffect => this is IRiseScaleEffect;

    public string TargetedKey => $"event_effect_{EffectType}";
    public string ResultKey => "result_" + TargetedKey;
    public string TooltipKey => "tp_" + TargetedKey;

    public int GetEffectValueUI(bool showResult) => value;

    /// <summary>
    /// What the prediction says the index-th effect selects; nothing without a prediction.
    /// </summary>
    public SelectionResult ActualSelectionResultFromPrediction(EventPrediction prediction, int index)
    {
        if (prediction == null || index >= prediction.selectionResults.Count)
            return default;
        return prediction.selectionResults[index];
    }

    public SelectionResult ChoiceSelectionResult(EventPrediction prediction, int index) => ActualSelectionResultFromPrediction(prediction, index);
}

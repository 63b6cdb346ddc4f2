using System.Collections.Generic;

/// <summary>
/// A foreseen event: what each of its effects will select.
/// </summary>
public class EventPrediction
{
    public List<SelectionResult> selectionResults = new List<SelectionResult>();
}

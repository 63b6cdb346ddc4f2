using System;

/// <summary>
/// How many targets an event selects, and the text naming them.
/// </summary>
[Serializable]
public struct SelectionResult
{
    public int Number;
    public string TargetsText;

    public bool IsPlural => Number > 1;
}

/// <summary>
/// Label tone: Good 0, Neutral 1 or Bad 2; Good is the default.
/// </summary>
public enum LabelAlignment
{
    Good,Neutral,Bad
}

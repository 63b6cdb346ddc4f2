public class LabelDefinition : GameElementDefinition
{
    public bool Hidden;
    public TagLinkType TagLinkType;
    public string activeName;

    /// <summary>
    /// The name used when the label is an action, else its pretty name.
    /// </summary>
    public string GetActiveName() => activeName ?? GetPrettyName();
}

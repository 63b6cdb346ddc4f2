public enum TagLinkType
{
    Action
}

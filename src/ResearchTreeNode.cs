/// <summary>
/// A node of the research tree.
/// </summary>
public class ResearchTreeNode
{
}

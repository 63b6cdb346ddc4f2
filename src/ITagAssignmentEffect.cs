/// <summary>
/// Effect that applies a given TagAssignment through Assign.
/// </summary>
public interface ITagAssignmentEffect
{
    void Assign(TagAssignment TagAssignment);
}

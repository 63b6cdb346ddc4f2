/// <summary>
/// Mutable two-field value type with public, freely assignable fields.
/// </summary>
public struct Pair<X, Y>
{
    public X Item1;
    public Y Item2;
}

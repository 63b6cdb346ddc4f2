// Stand-in for TouchKit's TKAbstractGestureRecognizer: the base of gesture recognizers.
public abstract class TKAbstractGestureRecognizer
{
}

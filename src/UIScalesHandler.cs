public class UIScalesHandler
{
    public class ScaleDelta
    {
    }
}

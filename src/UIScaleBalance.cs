public class UIScaleBalance
{
}

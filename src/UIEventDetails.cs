public class UIEventDetails
{
}

public class TextUI : GameUIElement
{
    public string Text;
}

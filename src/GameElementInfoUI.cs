public class GameElementInfoUI
{
}

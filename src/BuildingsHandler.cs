/// <summary>
/// The buildings of the game.
/// </summary>
public class BuildingsHandler
{
}

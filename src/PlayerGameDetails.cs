/// <summary>
/// The player of the current game and the game's saved details.
/// </summary>
public class PlayerGameDetails
{
    public string personaName = "Player";
    public PlayerGameDetailsSaveData saveData = new PlayerGameDetailsSaveData();
}

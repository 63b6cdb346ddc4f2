using System.IO;
using UnityEngine;

/// <summary>
/// Starts games; LoadGame_Immediate loads the save under the current key.
/// </summary>
public class StartGameController
{
    public SaveGameData saveGameData = new SaveGameData();

    /// <summary>
    /// With writeDecrypted, the save's plain JSON is also written beside it.
    /// </summary>
    public void LoadGame_Immediate(bool writeDecrypted)
    {
        ISaveSystem saveSystem = Game.I.saveSystemGame;
        // Clearing deletes the Game-scope statistics from the save system, so it runs before the load.
        Game.I.StartCoroutine(Game.I.ClearGame());
        saveSystem.Load();
        if (writeDecrypted)
            File.WriteAllText(Path.ChangeExtension(saveSystem.SavePath, null) + "_decrypted.json", saveSystem.ContentsToJSON());
        saveGameData.Initialise(Game.I);
        Game.I.StartCoroutine(saveGameData.Load(Game.I, default(Ref<bool>)));
    }
}

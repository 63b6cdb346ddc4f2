using System.Collections;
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
        saveSystem.Load();
        if (writeDecrypted)
            File.WriteAllText(Path.ChangeExtension(saveSystem.SavePath, null) + "_decrypted.json", saveSystem.ContentsToJSON());
        saveGameData.Initialise(Game.I);
        Game.I.StartCoroutine(LoadCO());
    }

    private IEnumerator LoadCO()
    {
        yield return Game.I.ClearGame();
        yield return saveGameData.Load(Game.I, default(Ref<bool>));
    }
}

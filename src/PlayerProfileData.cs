using System.Collections;
using System.IO;

/// <summary>
/// The profile, in its own save system: play time, and per slot whether a game can be loaded.
/// </summary>
public class PlayerProfileData
{
    public JSONSaveSystem saveSystem = new JSONSaveSystem();

    public PlayerProfileData()
    {
        saveSystem.Initialise("profile", 0, true, true);
    }

    public float ProfilePlayTime => saveSystem.GetFloat("playTime");

    /// <summary>
    /// A missing profile is a new player: reset and save.
    /// </summary>
    public void Load()
    {
        try
        {
            saveSystem.Load();
        }
        catch (FileNotFoundException)
        {
            saveSystem.ResetAndSave();
        }
    }

    public void SetProfilePlayTime(float t)
    {
        saveSystem.SetFloat("playTime", t);
    }

    private static string HasGameKey(int slot) => "hasGameToLoad" + (slot < 0 ? Game.I.saveSystemGame.SaveSlot : slot);

    public bool HasGameToLoad(int slot)
    {
        return saveSystem.GetBool(HasGameKey(slot));
    }

    public void SetHasGameToLoad(bool hasGame, bool skipSave)
    {
        saveSystem.SetBool(HasGameKey(-1), hasGame);
        if (!skipSave)
            saveSystem.Save();
    }

    public IEnumerator SetHasGameToLoadCO(bool hasGame, bool skipSave)
    {
        saveSystem.SetBool(HasGameKey(-1), hasGame);
        if (!skipSave)
            yield return saveSystem.SaveCO();
    }
}

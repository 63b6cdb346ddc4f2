using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Saving;
using UnityEngine;
using Xunit;

public class SaveSystemTests : GameTest
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    public SaveSystemTests()
    {
        // The log is wrapped as synchronized because save work and error reports may write to it
        // from other threads.
        Console.SetOut(TextWriter.Synchronized(log));
    }

    public override void Dispose()
    {
        Console.SetOut(console);
        base.Dispose();
    }

    private static JSONSaveSystem NewGameSaves()
    {
        var saves = new JSONSaveSystem();
        // These are the same key and slot 0 as the game's own save system, so this instance reads
        // the file written through Game.I.saveSystemGame.
        saves.Initialise("game", 0, true, true);
        return saves;
    }

    /// <summary>
    /// Runs the coroutine on the Game, frame by frame, until it ends or the condition holds.
    /// </summary>
    private static void RunUntil(IEnumerator co, Func<bool> condition = null)
    {
        bool done = false;
        if (co != null)
            Game.I.StartCoroutine(Then(co, () => done = true));
        // The loop runs at most 5000 frames, with a 1 ms sleep each, to give background work time;
        // a met condition ends the wait early.
        for (int i = 0; i < 5000 && !done && !(condition?.Invoke() ?? false); i++)
        {
            Host.RunFrame();
            Thread.Sleep(1);
        }
        Assert.True(done || condition());
    }

    private static IEnumerator Then(IEnumerator co, Action after)
    {
        yield return co;
        after();
    }

    [Fact]
    public void KeyValuesComeBackFromAnEncryptedSave()
    {
        StartGame();
        ISaveSystem saves = Game.I.saveSystemGame;
        saves.SetInt("i", 7);
        saves.SetBool("b", true);
        saves.Set("s", "text");
        // A whole number stored with SetFloat comes back as the float 3f, not an int.
        saves.SetFloat("whole", 3f);
        saves.Set("f", 2.5f);
        // Set with an object stores it as a JSON string, read back through GetString and
        // JsonUtility.
        saves.Set("o", new ScaleBalanceSaveData { balance = 4 });
        saves.SetSerialized("sd", new ScaleBalanceSaveData { balance = 5 });
        saves.Save();

        Assert.Equal(Path.Combine(dataPath, "game0.age"), Path.GetFullPath(saves.SavePath));
        // The encrypted file does not parse as plain JSON.
        Assert.Null(MiniJSON.Json.Deserialize(JSONSaveSystem.ReadFile(saves.SavePath)));
        // The cloud copy is removed so that the load has to read the local encrypted file.
        Directory.Delete(Path.Combine(dataPath, "SteamCloud"), true);
        JSONSaveSystem loaded = NewGameSaves();
        loaded.Load();

        Assert.Equal(7, loaded.Get("i"));
        Assert.Equal(true, loaded.Get("b"));
        Assert.Equal("text", loaded.Get("s"));
        Assert.Equal(3f, loaded.Get("whole"));
        Assert.Equal(2.5f, loaded.Get("f"));
        Assert.Equal(4, JsonUtility.FromJson<ScaleBalanceSaveData>(loaded.GetString("o")).balance);
        Assert.Equal(5, loaded.GetSerialized<ScaleBalanceSaveData>("sd").balance);
        Assert.Equal(saves.ContentsToJSON(), loaded.ContentsToJSON());
    }

    [Fact]
    public void CloudCopyRestoresAMissingLocalSave()
    {
        StartGame();
        ISaveSystem saves = Game.I.saveSystemGame;
        saves.SetInt("turn", 12);
        // Non-ASCII text must survive the round trip through the cloud copy.
        saves.Set("name", "Zoë Ñandú");
        RunUntil(saves.SaveCO());
        string cloud = Path.Combine(dataPath, "SteamCloud", "game0.age");
        // The cloud copy is written as plain JSON equal to the in-memory contents.
        Assert.Equal(saves.ContentsToJSON(), File.ReadAllText(cloud));

        saves.Delete();
        JSONSaveSystem loaded = NewGameSaves();
        // With no local file, loading restores from the cloud and writes the local copy again,
        // encrypted.
        RunUntil(loaded.LoadCO());
        Assert.Equal(12, loaded.GetInt("turn"));
        Assert.Equal("Zoë Ñandú", loaded.GetString("name"));
        Assert.Null(MiniJSON.Json.Deserialize(JSONSaveSystem.ReadFile(loaded.SavePath)));
        saves.Delete();
        loaded = NewGameSaves();
        loaded.Load();
        Assert.Equal(12, loaded.GetInt("turn"));
        Assert.Equal("Zoë Ñandú", loaded.GetString("name"));

        // The cloud file is overwritten with five empty sections; a forced upload must replace
        // them with the current contents.
        File.WriteAllText(cloud, "[{},{},{},{},{}]");
        RunUntil(loaded.ForceUploadToCloud());
        Assert.Equal(saves.ContentsToJSON(), File.ReadAllText(cloud));
    }

    [Fact]
    public void SavedContainersGiveTheirValuesBack()
    {
        StartGame();
        var keys = new List<string> { "a", "b", "c" };
        var ints = new SavedList<int>("li");
        ints.SetValues(new List<int> { 3, 1, 2 });
        var objects = new SavedList<ScaleBalanceSaveData>("lo");
        objects.SetValues(new[] { new ScaleBalanceSaveData { balance = 9 } });
        var floats = new SavedDictOrdered<string, float>("df");
        // The ordered dictionary is saved along the key list, and "b" has no value.
        floats.SetValues(new Dictionary<string, float> { { "a", 1.5f }, { "c", 4f } }, keys);
        var objectDict = new SavedDictOrdered<string, ScaleBalanceSaveData>("do");
        objectDict.SetValues(new Dictionary<string, ScaleBalanceSaveData> { { "b", new ScaleBalanceSaveData { balance = 6 } } }, keys);
        ScalesHandler handler = Game.I.scalesHandler;
        for (int i = 0; i < 2; i++)
            handler.AllBalances.Add(new ScaleBalance { scale = ScriptableObject.CreateInstance<ScaleDefinition>(), saveData = new ScaleBalanceSaveData { balance = 3 - 5 * i } });
        handler.SetScaleEffectedByEvent(handler.AllBalances[1].scale, true);
        handler.ForceScenarioIndex(2);
        var scales = new ScalesHandlerData(2);
        scales.SetValues(handler);

        ints.Save();
        objects.Save();
        floats.Save();
        objectDict.Save();
        scales.Save();
        Game.I.saveSystemGame.Save();
        // A fresh save system reads from disk, so the values below cannot come from memory.
        Game.I.saveSystemGame = NewGameSaves();
        Game.I.saveSystemGame.Load();
        handler.Clear();

        var intsBack = new SavedList<int>("li");
        intsBack.Load();
        intsBack.GetValues(out List<int> intList);
        Assert.Equal(new[] { 3, 1, 2 }, intList);
        var objectsBack = new SavedList<ScaleBalanceSaveData>("lo");
        objectsBack.Load();
        objectsBack.GetValues(out ScaleBalanceSaveData[] objectArray);
        Assert.Equal(9, Assert.Single(objectArray).balance);
        // After loading, "b" has its 8 replaced by 0, because it had no saved value.
        var floatDict = new Dictionary<string, float> { { "a", 0f }, { "b", 8f }, { "c", 0f } };
        var floatsBack = new SavedDictOrdered<string, float>("df");
        floatsBack.Load();
        floatsBack.GetValues(floatDict, keys);
        Assert.Equal(new[] { 1.5f, 0f, 4f }, new[] { floatDict["a"], floatDict["b"], floatDict["c"] });
        var objectDictBack = new SavedDictOrdered<string, ScaleBalanceSaveData>("do");
        var objDict = new Dictionary<string, ScaleBalanceSaveData> { { "a", null }, { "b", null } };
        objectDictBack.Load();
        objectDictBack.GetValues(objDict, keys);
        // A null entry with no saved value stays null.
        Assert.Null(objDict["a"]);
        Assert.Equal(6, objDict["b"].balance);
        var scalesBack = new ScalesHandlerData(2);
        scalesBack.Load();
        scalesBack.GetValues(handler);
        Assert.Equal(new[] { 3, -2 }, new[] { handler.AllBalances[0].saveData.balance, handler.AllBalances[1].saveData.balance });
        Assert.False(handler.ScaleWasAffectedByEvent(handler.AllBalances[0].scale));
        Assert.True(handler.ScaleWasAffectedByEvent(handler.AllBalances[1].scale));
        Assert.Equal(2, handler.chosenScenarioIndex);
    }

    [Fact]
    public void MissingFilesSlotsAndKeys()
    {
        StartGame();
        ISaveSystem saves = Game.I.saveSystemGame;
        // With no file, Load throws, and LoadCO throws on its first step.
        Assert.Throws<FileNotFoundException>(() => saves.Load());
        Assert.Throws<FileNotFoundException>(() => saves.LoadCO().MoveNext());

        saves.SetInt("x", 1);
        saves.Save();
        // Changing the slot without loading renames the key to "game2" but keeps the values in
        // memory.
        saves.ForceSlotNoLoad(2);
        Assert.Equal("game2", saves.ActualSaveKey);
        Assert.Equal(1, saves.GetInt("x"));
        saves.SetInt("x", 2);
        saves.Save();
        saves.ForceSlotAndLoad(0);
        Assert.Equal(1, saves.GetInt("x"));
        // Slot 5 has no file, and the values read back as 0.
        saves.ForceSlotAndLoad(5);
        Assert.Equal(5, saves.SaveSlot);
        Assert.Equal(0, saves.GetInt("x"));
        saves.ForceSaveKey("other");
        // Forcing the key keeps slot 5 in the path.
        Assert.EndsWith("/other5.age", saves.SavePath);

        saves.SetSerialized("x", new ScaleBalanceSaveData { balance = 1 });
        saves.DeleteKey("x");
        Assert.False(saves.HasKey("x"));
        Assert.Null(saves.GetSerialized<ScaleBalanceSaveData>("x"));
        Assert.Equal(0, saves.GetSerializedOrNew<ScaleBalanceSaveData>("x").balance);
        // Get for a missing key returns 0.
        Assert.Equal(0, saves.Get("x"));
    }

    [Fact]
    public void UnreadableFileIsReportedAndLoadsNothing()
    {
        StartGame();
        ISaveSystem saves = Game.I.saveSystemGame;
        saves.SetInt("x", 4);
        File.WriteAllText(saves.SavePath, "not a save");

        // An unreadable file is logged as an exception and leaves the in-memory value of 4 in
        // place.
        saves.Load();

        Assert.Equal(4, saves.GetInt("x"));
        Assert.Contains("[Error] Exception: ", log.ToString());
        // The error report is sent in the background, so the test waits for its failure line in
        // the log.
        RunUntil(null, () => log.ToString().Contains("[Error] Error sending mail"));
    }

    [Fact]
    public void PlainFilesAreSanitisedAndFileToolsWork()
    {
        StartGame();
        // Without encryption, the file is exactly ContentsToJSON.
        GConfig.I.useEncryption = false;
        var saves = (JSONSaveSystem)Game.I.saveSystemGame;
        saves.SetInt("x", 5);
        saves.Save();
        string json = JSONSaveSystem.ReadFile(saves.SavePath);
        Assert.Equal(saves.ContentsToJSON(), json);
        saves.TestReadJSON();
        Assert.Contains("[Log] " + json, log.ToString());
        saves.CopyTo("copy");
        Assert.Equal(json, JSONSaveSystem.ReadFile(Path.Combine(dataPath, "copy.age")));

        // With cloud saves off, the load has to read this damaged local file.
        GConfig.I.useCloudSaves = false;
        // The NUL characters and junk around the JSON are stripped on load, giving back 5.
        JSONSaveSystem.WriteFile(saves.SavePath, "\0junk " + json + "\n\0");
        saves.SetInt("x", 0);
        RunUntil(saves.LoadCO());
        Assert.Equal(5, saves.GetInt("x"));

        // FileTester is static; the finally block clears it so other loads behave normally.
        FileTester.I = new FileTester { IsTestingSavegame = true };
        try
        {
            saves.Load();
            // In testing mode, a load also writes a decrypted copy of what it read.
            Assert.Equal(json, JSONSaveSystem.ReadFile(Path.Combine(dataPath, "game0_decrypted_load")));
            File.WriteAllText(Path.Combine(dataPath, "game0_decrypted_manual"), "[{\"x\":8},{},{},{},{}]");
            FileTester.I.LoadFromDecryptedManual = true;
            saves.Load();
            Assert.Equal(8, saves.GetInt("x"));
        }
        finally
        {
            FileTester.I = null;
        }

        saves.ResetAndSave();
        Assert.False(saves.HasKey("x"));
        // A reset leaves five empty sections.
        Assert.Equal("[{},{},{},{},{}]", JSONSaveSystem.ReadFile(saves.SavePath));
        saves.Delete();
        Assert.False(saves.ExistsFile());
    }
}

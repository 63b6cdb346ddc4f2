using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh stand-in engine, default settings and its own data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;

    protected GameTest()
    {
        Host.Reset();
        dataPath = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        GConfig.I = new GConfig { mailServer = "localhost", mailPort = 1 };
        DConfig.I = new DConfig();
        TConfig.I = new TConfig();
        OConfig.Instance = new OConfig();
        StaticInput.CurrentInputSystem = InputSystem.MouseAndKeyboard;
        StaticInput.postSwitchFrameSkip = 0;
        Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
    }

    /// <summary>
    /// Starts the game as the host does, and runs its first frame.
    /// </summary>
    protected static Game StartGame()
    {
        Game game = new GameObject("Game").AddComponent<Game>();
        Host.RunFrame();
        return game;
    }

    protected static void RunFrames(int n)
    {
        for (int i = 0; i < n; i++)
            Host.RunFrame();
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try
        {
            Directory.Delete(dataPath, true);
        }
        catch (IOException)
        {
        }
    }
}

// Starts the game as the host does, with a fresh save folder, and drives it with host commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A fresh start: new save folder, scene 0 loaded.</summary>
    public static string Fresh()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        GameHost.Start(folder);
        return folder;
    }

    /// <summary>A fresh start through boot, privacy accepted, into scene 2.</summary>
    public static string Enter()
    {
        string folder = Fresh();
        Run("wait 3", "click AcceptButton", "wait 3");
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.ActiveSceneIndex);
        return folder;
    }

    public static T Find<T>() where T : Component
    {
        return (T)GameHost.Find(typeof(T).Name);
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) GameHost.Run(c);
    }

    /// <summary>No exception was printed since the start.</summary>
    public static void Clean()
    {
        Assert.True(EngineLoop.Exceptions.Count == 0, string.Join("\n", EngineLoop.Exceptions.ConvertAll(e => e.ToString())));
    }
}

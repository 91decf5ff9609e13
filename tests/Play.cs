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

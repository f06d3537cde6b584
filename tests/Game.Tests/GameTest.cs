using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the boot scene with its own persistent data folder. An exception the
// engine stand-in caught and logged (in a message or a coroutine) fails the test.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly List<string> mExceptions = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Application.logMessageReceived += OnLog;
        BootScene.Build();
    }

    void OnLog(string message, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) mExceptions.Add(message);
    }

    public void Dispose()
    {
        Player.Reset();
        Application.logMessageReceived -= OnLog;
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        Assert.Empty(mExceptions);
    }
}

// Each test starts from a new engine: no objects, the clock at zero, PlayerPrefs in a temp folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string TempDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        StandInEngine.Reset();
        Directory.CreateDirectory(TempDir);
        Application.persistentDataPath = TempDir;
    }

    public void Dispose()
    {
        StandInEngine.Reset();
        Resources.RootPath = null;
        try { Directory.Delete(TempDir, true); } catch (IOException) { }
    }
}

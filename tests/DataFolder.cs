using System;
using System.IO;
using UnityEngine;
using WELVANO;
using Xunit;

// The plug-in keeps its settings in statics, as the engine has one of each: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for each test: a fresh persistentDataPath with the data folders laid out.
/// </summary>
public class DataFolder : IDisposable
{
    protected readonly string persistentDataPath = Path.Combine(Path.GetTempPath(), "welvano-" + Guid.NewGuid());

    public DataFolder()
    {
        Application.persistentDataPath = persistentDataPath;
        WELVANOConfig.CheckPath();
    }

    public void Dispose()
    {
        Directory.Delete(persistentDataPath, true);
    }
}

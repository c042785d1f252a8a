/*
 * Points saves at a new GUID-named temp folder, resets the host and deletes the folder on dispose;
 * tests run one at a time since the environment variable and the static engine state are
 * process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with a save folder of its own.
/// </summary>
public abstract class EngineTest : IDisposable
{
    readonly string saveFolder = Path.Combine(Path.GetTempPath(), "racing-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        // persistentDataPath reads this variable on every call, so all later saves land in this
        // test's folder.
        Environment.SetEnvironmentVariable(Application.SaveFolderVariable, saveFolder);
        Host.Reset();
    }

    public void Dispose()
    {
        Directory.Delete(saveFolder, true);
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Scenes.Add<T>(name, parent);
    }

    protected static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        return Scenes.Obj(name, parent, active);
    }
}

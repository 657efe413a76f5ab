using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from an empty engine, a fresh data folder and signed-out plug-ins, and builds
/// the scene objects its scripts need, as a scene file would.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Engine.Reset();
        Debug.unityLogger.logEnabled = false;
        Application.persistentDataPath = dataPath;
        Facebook.Unity.FB.Reset();
        admob.Admob.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    /// <summary>A new object with the given components, under an optional parent.</summary>
    protected static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>Steps frames until the condition holds, failing after the given number.</summary>
    protected static void StepUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames && !condition(); i++) Engine.Step();
        Xunit.Assert.True(condition(), "condition not reached in " + maxFrames + " frames");
    }
}

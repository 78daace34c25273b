using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene, with the log of standard output in Log.
/// </summary>
public abstract class EngineTest
{
    protected static readonly string DataPath = Path.Combine(Path.GetTempPath(), "escape-tests-" + Environment.ProcessId);
    private readonly StringWriter log = new StringWriter();

    protected EngineTest()
    {
        EngineHost.Clear();
        Application.persistentDataPath = DataPath;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(log);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    /// <summary>
    /// Loads the UI scene and runs its first frame.
    /// </summary>
    protected static void LoadUi()
    {
        Scenes.Ui();
        EngineHost.RunFrame(0.1f);
    }

    /// <summary>
    /// The scene's object at "Name" or "Parent/Name", active or not.
    /// </summary>
    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        return EngineHost.Objects.First(o => o.name == names.Last() && (names.Length == 1 || o.transform.parent.gameObject.name == names[0]));
    }

    protected static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }
}

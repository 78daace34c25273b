/*
 * Exercises boot and UI startup by stepping EngineHost frames, starting each test from an emptied
 * expansion folder and no loaded level, then checking Application.loadedLevelName and the Log to
 * see what the start sequence did.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    private readonly string expansionFolder;

    public StartTests()
    {
        expansionFolder = GooglePlayDownloader.GetExpansionFilePath();
        // Reset so a level loaded by an earlier test cannot satisfy or spoil the null and
        // StartMenu assertions.
        Application.loadedLevelName = null;
        // Emptying the folder makes each test decide for itself whether a main obb exists.
        foreach (string obb in Directory.GetFiles(expansionFolder))
        {
            File.Delete(obb);
        }
    }

    [Fact]
    public void StartMenuLoadsAtOnceWhenTheMainObbIsThere()
    {
        // An empty file is written because only the obb's presence is needed for this test.
        File.WriteAllText(Path.Combine(expansionFolder, "main.2.obb"), "");
        Scenes.Boot();
        EngineHost.RunFrame(0.1f);
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Assert.DoesNotContain("start download process", Log);
    }

    [Fact]
    public void WithoutTheMainObbItIsFetchedPolledEveryHalfSecondAndReadBeforeStartMenu()
    {
        Scenes.Boot();
        EngineHost.RunFrame(0.3f);
        Assert.True(File.Exists(Path.Combine(expansionFolder, "main.1.obb")));
        // Each frame advances 0.3 s, so the main-path log is expected by 0.9 s but not yet at 0.6
        // s.
        EngineHost.RunFrame(0.3f);
        Assert.DoesNotContain("try get main path", Log);
        EngineHost.RunFrame(0.3f);
        Assert.Contains("try get main path", Log);
        Assert.Null(Application.loadedLevelName);
        EngineHost.RunFrame(0.3f);
        Assert.Contains("not error", Log);
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void RateMePromptsOnlyWhenTheNetworkIsReachable()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        LoadUi();
        Assert.DoesNotContain("UniRate", Log);
        EngineHost.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        LoadUi();
        Assert.Contains("UniRate", Log);
    }
}

/*
 * Checks per-language button sizes, the UserSettings store on disk and when the game asks for a
 * rating. The settings tests read files under DataPath/UserSettings, where the base constructor
 * points the persistent data path. RateDecision reloads the scene for each level, activates the
 * gameplay panel and runs a frame before reading NeedRate. The static rate fields and PlayerPrefs
 * carry over between its calls.
 */
using System.Collections.Generic;
using System.IO;
using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

public class SettingsAndRateTests : EngineTest
{
    /// <summary>
    /// Note has no key, so saving it shows the file name used for a keyless type: its full name
    /// plus "None.xml", here SettingsAndRateTests+NoteNone.xml.
    /// </summary>
    public class Note
    {
        public string Text;
    }

    /// <summary>
    /// Unbundled has no bundled default and is never saved, so reading it throws
    /// KeyNotFoundException.
    /// </summary>
    public class Unbundled
    {
    }

    private static readonly string UserSettingsPath = Path.Combine(DataPath, "UserSettings");

    [Fact]
    public void ButtonsTakeTheirSizesFromTheActiveLanguageAndShift()
    {
        LoadUi();
        // The first special button takes font 24 and a 260 by 70 background, with a collider of
        // the same size, from the active language; the two special buttons end at x -20 and 20.
        Assert.Equal(24, Get<UILabel>("SpecialButton1/Label").fontSize);
        Assert.Equal(260, Get<UISprite>("SpecialButton1/Background").width);
        Assert.Equal(70, Get<UISprite>("SpecialButton1/Background").height);
        Assert.Equal(260f, Get<BoxCollider>("SpecialButton1").size.x);
        Assert.Equal(70f, Get<BoxCollider>("SpecialButton1").size.y);
        Assert.Equal(-20f, Find("SpecialButton1").transform.localPosition.x);
        Assert.Equal(20f, Find("SpecialButton2").transform.localPosition.x);
        Assert.Equal(36, Get<UILabel>("BigButton/Label").fontSize);
    }

    [Fact]
    public void UserSettingsStartFromTheBundledDefaultsAndSaveAsXml()
    {
        // Reading GamePacks leaves the three bundled default files written under the settings
        // folder.
        Assert.NotNull(UserSettings.Get<GamePacks>());
        foreach (string file in new[] { "PackConfig.xml", "UserPrefs.xml", "UserData.xml" })
        {
            Assert.True(File.Exists(Path.Combine(UserSettingsPath, file)));
        }
        UserPrefs prefs = new UserPrefs();
        UserSettings.Set(UserSettings.Keys.UserPrefs, prefs);
        Assert.Same(prefs, UserSettings.Get<UserPrefs>(UserSettings.Keys.UserPrefs));

        UserSettings.Set(new Note { Text = "saved" });
        string saved = File.ReadAllText(Path.Combine(UserSettingsPath, typeof(Note) + "None.xml"));
        Assert.Contains("<Text>saved</Text>", saved);
    }

    [Fact]
    public void UserSettingsWithoutADefaultOrWithAMalformedFileAreNotFound()
    {
        Assert.Throws<KeyNotFoundException>(() => UserSettings.Get<Unbundled>());
        Assert.NotNull(UserSettings.Get<UserData>());
        // Truncating UserData.xml to an unclosed tag makes the next read fail and surface as
        // KeyNotFoundException rather than an XML error.
        File.WriteAllText(Path.Combine(UserSettingsPath, "UserData.xml"), "<UserData");
        Assert.Throws<KeyNotFoundException>(() => UserSettings.Get<UserData>(UserSettings.Keys.UserData));
    }

    private static bool RateDecision(int pack, int level)
    {
        // Clearing gives each decision a fresh scene, while WasRate, LastRatedLevel and
        // PlayerPrefs are static and persist across calls.
        EngineHost.Clear();
        LoadUi();
        PackConfigManager packs = Get<PackConfigManager>("PackConfigManager");
        packs.ActualPackIndex = pack;
        packs.ActualLevelIndex = level;
        // The panel is activated after both indexes are set, so its pending Start runs in the next
        // frame with those values before NeedRate is read.
        Find("GamePlayPanel").SetActive(true);
        EngineHost.RunFrame(0.1f);
        return MonoSingleton<GameManager>.Instance.NeedRate;
    }

    [Fact]
    public void RateIsNeededAtLevelsThreeAndSevenOfTheFirstPackEachOnce()
    {
        UIGamePlayPanelControllerWithRate.WasRate = false;
        UIGamePlayPanelControllerWithRate.LastRatedLevel = 0;
        // Pack 1 never asks. In pack 0, levels 3 and 7 ask once each, level 5 never does, and each
        // repeat gives false because the last asked level is remembered, ending as LastRateLevel
        // 7.
        Assert.False(RateDecision(1, 3));
        Assert.True(RateDecision(0, 3));
        Assert.False(RateDecision(0, 3));
        Assert.False(RateDecision(0, 5));
        Assert.True(RateDecision(0, 7));
        Assert.False(RateDecision(0, 7));
        Assert.Equal(7, PlayerPrefs.GetInt("LastRateLevel"));
    }

    [Fact]
    public void RateIsNeverNeededAfterWasRate()
    {
        UIGamePlayPanelControllerWithRate.LastRatedLevel = 0;
        // With WasRate already set, level 3 does not ask, WasRate is stored as 1 and
        // LastRatedLevel stays at 0.
        UIGamePlayPanelControllerWithRate.WasRate = true;
        Assert.False(RateDecision(0, 3));
        Assert.Equal(1, PlayerPrefs.GetInt("WasRate"));
        Assert.Equal(0, UIGamePlayPanelControllerWithRate.LastRatedLevel);
    }
}

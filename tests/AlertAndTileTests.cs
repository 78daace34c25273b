/*
 * Checks the alert popup and the walkthrough tiles of the loaded UI scene. The constructor loads
 * the scene and runs its first frame, so pending Starts have run before any test begins. Tests
 * either call the controllers directly or send "OnClick" to stand in for a tap. They then read
 * back sprite names, label text, sizes and which objects are shown in the hierarchy. The alert
 * tests step it through the purchase, loading, error and internet-error states, and the tile tests
 * cover taps, missing menus, an unreachable network and each tile state.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class AlertAndTileTests : EngineTest
{
    private readonly AlertUIController alert;

    public AlertAndTileTests()
    {
        LoadUi();
        alert = Get<AlertUIController>("Alert");
    }

    [Fact]
    public void AlertStatesSetTheirLookAndShowTheBlackoutBesideTheAlert()
    {
        // The purchase type is set before the state so that the Text label can name it: Pack2
        // gives "bonus pack 2".
        alert.purchaseType = PurchaseIDType.Pack2;
        alert.SetAlertState(UIMiniMenuState.state_Purchased);
        Assert.True(Shown("Alert"));
        Assert.True(Shown("Blackout"));
        // The blackout is a sibling of the alert under the same parent, so it is shown beside the
        // alert rather than inside it.
        Assert.Same(Find("Alert").transform.parent, Find("Blackout").transform.parent);
        Assert.Equal("alert_complete_bg", Get<UISprite>("Alert/Background").spriteName);
        Assert.Equal("Purchase complete!", Get<UILabel>("Alert/Caption").text);
        Assert.Equal(0f, Find("Alert/Caption").transform.localPosition.y);
        Assert.Equal("You just bought bonus pack 2", Get<UILabel>("Alert/Text").text);
        Assert.True(Get<UILabel>("Alert/Text").enabled);

        // Loading swaps the background for a 314 by 154 sprite and disables the Text label, so
        // this state shows only the caption.
        alert.SetAlertState(UIMiniMenuState.state_Loading);
        UISprite background = Get<UISprite>("Alert/Background");
        Assert.Equal("alert_loading_bg", background.spriteName);
        Assert.Equal(314, background.width);
        Assert.Equal(154, background.height);
        Assert.Equal("Loading...", Get<UILabel>("Alert/Caption").text);
        Assert.Equal(36, Get<UILabel>("Alert/Caption").fontSize);
        Assert.False(Get<UILabel>("Alert/Text").enabled);

        // Error keeps the caption but moves it from y 0 down to -30 and drops its font from 36 to
        // 24.
        alert.SetAlertState(UIMiniMenuState.state_Error);
        Assert.Equal("Something went wrong", Get<UILabel>("Alert/Caption").text);
        Assert.Equal(-30f, Find("Alert/Caption").transform.localPosition.y);
        Assert.Equal(24, Get<UILabel>("Alert/Caption").fontSize);
    }

    [Fact]
    public void AlertTapClosesItAndTheBlackoutButNotWhileLoading()
    {
        alert.SetAlertState(UIMiniMenuState.state_Loading);
        // A tap while Loading is ignored, so the alert stays up until a later state allows it to
        // close.
        Find("Alert").SendMessage("OnClick");
        Assert.True(Shown("Alert"));
        alert.SetAlertState(UIMiniMenuState.state_InternetError);
        Assert.Equal("Internet is not available", Get<UILabel>("Alert/Caption").text);
        Find("Alert").SendMessage("OnClick");
        Assert.False(Shown("Alert"));
        Assert.False(Shown("Blackout"));
    }

    [Fact]
    public void TileTapsPlayTheTapSoundAndGoThroughTheMenu()
    {
        GameManager manager = MonoSingleton<GameManager>.Instance;
        Find("Tile1").SendMessage("OnClick");
        Assert.Contains("Tap the screen", Log);
        Assert.True(Shown("BonusMenu"));

        Find("Tile2").SendMessage("OnClick");
        // The tap stores the tile's number, 2, as CurrentVideoIndex and records WalkthroughsMenu
        // as the last menu for the watch-video transition.
        Assert.Equal(2, manager.CurrentVideoIndex);
        Assert.Equal("WalkthroughsMenu", manager.lastTransition[TransitionMenuType.transition_WatchVideo]);
        Assert.True(Shown("WatchVideoMenu"));

        // With the network unreachable, Tile3 still sets the index to 3, but the alert opens with
        // the internet caption.
        Application.internetReachability = NetworkReachability.NotReachable;
        Find("Tile3").SendMessage("OnClick");
        Assert.Equal(3, manager.CurrentVideoIndex);
        Assert.True(Shown("Alert"));
        Assert.Equal("Internet is not available", Get<UILabel>("Alert/Caption").text);

        // A closed tile ignores taps, so the index stays at 3 from Tile3's tap rather than
        // becoming 2.
        Get<WalkthroughsUIController>("Tile2").SetWalkthroughsState(UIWalkthroughsState.walkthroughs_Close);
        Find("Tile2").SendMessage("OnClick");
        Assert.Equal(3, manager.CurrentVideoIndex);
    }

    [Fact]
    public void WithoutAMenuControllerTileTapsLoadTheLevels()
    {
        // With no menu controller, a tap loads a level named after the menu, which is read back
        // through Application.loadedLevelName.
        MonoSingleton<GameManager>.Instance.GameMenuController = null;
        Find("Tile1").SendMessage("OnClick");
        Assert.Equal("BonusMenu", Application.loadedLevelName);
        Find("Tile2").SendMessage("OnClick");
        Assert.Equal("WatchVideoMenu", Application.loadedLevelName);
    }

    /// <summary>
    /// Each row gives a state with the frame sprite, status text and caption red channel it should
    /// produce. The button's normal sprite must equal the frame sprite.
    /// </summary>
    [Theory]
    [InlineData(UIWalkthroughsState.walkthroughs_Complete, "frame_complete", "Completed", 0.09803922f)]
    [InlineData(UIWalkthroughsState.walkthroughs_Open, "frame", "", 0.98039216f)]
    [InlineData(UIWalkthroughsState.walkthroughs_Close, "frame_close", "", 0.98039216f)]
    [InlineData(UIWalkthroughsState.walkthroughs_Lock, "frame_lock", "Locked", 0.5294118f)]
    public void TileLookFollowsItsState(UIWalkthroughsState state, string frame, string status, float captionRed)
    {
        WalkthroughsUIController tile = Get<WalkthroughsUIController>("Tile2");
        tile.SetWalkthroughsState(state);
        Assert.Equal(frame, Get<UISprite>("Tile2/Frame").spriteName);
        Assert.Equal(frame, Get<UIButton>("Tile2").normalSprite);
        Assert.Equal(status, Get<UILabel>("Tile2/Status").text);
        Assert.Equal(captionRed, Get<UILabel>("Tile2/Caption").color.r);
        Assert.Equal(state, tile.GetWalkthroughsState());
    }

    [Fact]
    public void TileCaptionAndBackgroundImageKeepThePrefabSize()
    {
        WalkthroughsUIController tile = Get<WalkthroughsUIController>("Tile2");
        tile.SetCaption("Level 9");
        tile.SetBackgroundImage("level_9", true);
        Assert.Equal("Level 9", Get<UILabel>("Tile2/Caption").text);
        Assert.Equal("level_9", Get<UISprite>("Tile2/Image").spriteName);
        // The image width stays at the prefab's 180 after the sprite is changed with true as the
        // second argument.
        Assert.Equal(180, Get<UISprite>("Tile2/Image").width);
    }
}

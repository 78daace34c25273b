/*
 * Checks scene-wide behaviour of the loaded UI scene: the ad banner and the layout that depends on
 * ads, the back button and the location stack, the share popup, the in-game menu and the scene
 * history list. The constructor loads the scene and runs its first frame. Tests then flip
 * GameManager.bIsAdsEnabled, call the controllers or send "OnClick", and read back positions,
 * scales and what is shown.
 */
using System.Collections.Generic;
using System.Reflection;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class SceneTests : EngineTest
{
    public SceneTests()
    {
        LoadUi();
    }

    private static GameManager Manager
    {
        get { return MonoSingleton<GameManager>.Instance; }
    }

    [Fact]
    public void AdBannerBackgroundFollowsTheAdsSetting()
    {
        UISprite background = Get<UISprite>("AdBannerBackground");
        // With ads on, the top anchor sits at 100. Turning ads off moves it to -3 and disables the
        // sprite, and turning them on again restores both.
        Assert.Equal(100, background.topAnchor.absolute);
        Assert.True(background.enabled);
        Manager.bIsAdsEnabled = false;
        Assert.Equal(-3, background.topAnchor.absolute);
        Assert.False(background.enabled);
        Manager.bIsAdsEnabled = true;
        Assert.Equal(100, background.topAnchor.absolute);
        Assert.True(background.enabled);
    }

    [Fact]
    public void BackButtonShowsAwayFromTheRootAndGoesBackOnTap()
    {
        Assert.False(Shown("BackButton"));
        LocationManager locations = MonoSingleton<LocationManager>.Instance;
        locations.SwitchLocation(Get<Location>("Room"));
        // Room acts as the root here, so switching to it leaves the button hidden. Closet shows
        // the button and hides Room.
        Assert.False(Shown("BackButton"));
        locations.SwitchLocation(Get<Location>("Closet"));
        Assert.True(Shown("BackButton"));
        Assert.False(Shown("Room"));
        // The button's offset falls by 90, from 140 to 50, when ads are turned off.
        Assert.Equal(140f, Get<UIAnchor>("BackButton").pixelOffset.y);
        Manager.bIsAdsEnabled = false;
        Assert.Equal(50f, Get<UIAnchor>("BackButton").pixelOffset.y);
        Find("BackButton").SendMessage("OnClick");
        Assert.True(Shown("Room"));
        Assert.False(Shown("Closet"));
        Assert.False(Shown("BackButton"));
        // A further pop while already at Room leaves Room shown.
        locations.PopLocation();
        Assert.True(Shown("Room"));
    }

    [Fact]
    public void SizeWithAdsShrinksAndLiftsByTheScreenFactorOnceEachWay()
    {
        Transform panel = Find("AdSizedPanel").transform;
        // At load the panel is scaled by 0.9 times 1.2, about 1.08, and lifted to y 60, checked to
        // 3 decimals. Setting ads on again changes nothing. Setting them off twice gives scale 1
        // and y 0, so the second call does not undo the change a second time.
        Assert.Equal(0.9 * 1.2, panel.localScale.x, 3);
        Assert.Equal(60, panel.localPosition.y, 3);
        Manager.bIsAdsEnabled = true;
        Assert.Equal(60, panel.localPosition.y, 3);
        Manager.bIsAdsEnabled = false;
        Manager.bIsAdsEnabled = false;
        Assert.Equal(1, panel.localScale.x, 3);
        Assert.Equal(0, panel.localPosition.y, 3);
    }

    [Fact]
    public void MoreGamesButtonHidesAndBonusButtonStays()
    {
        Assert.False(Shown("MoreGamesButton"));
        Assert.True(Shown("BonusButton"));
    }

    [Fact]
    public void SharePopupAttachesToTheCameraShowsTheResultAndGoesOnTap()
    {
        GameObject popup = Find("SharePopup");
        // The popup is reparented under the camera and placed at y 50.
        Assert.Same(Find("Camera").transform, popup.transform.parent);
        Assert.Equal(50f, popup.transform.localPosition.y);
        FacebookSharingPrefabController share = popup.GetComponent<FacebookSharingPrefabController>();
        share.SetUIType(FacebookSharingPrefabController.FacebookAlertType.alertSuccess);
        Assert.Equal("Shared successfully", Get<UILabel>("SharePopup/Text").text);
        Assert.Equal("alert_complete_bg", Get<UISprite>("SharePopup/Background").spriteName);
        share.SetUIType(FacebookSharingPrefabController.FacebookAlertType.alertFaild);
        Assert.Equal("Sharing failed", Get<UILabel>("SharePopup/Text").text);
        Assert.Equal("alert_error_bg", Get<UISprite>("SharePopup/Background").spriteName);
        popup.SendMessage("OnClick");
        Assert.True(popup == null);
    }

    [Fact]
    public void MenuShowsOneNamedPanelAtATimeAndUnregistersWhenDestroyed()
    {
        GameObject menu = Find("Menu");
        InGameMenuController controller = menu.GetComponent<InGameMenuController>();
        // The menu registers itself as the manager's GameMenuController when it loads, and
        // destroying it clears that reference.
        Assert.Same(controller, Manager.GameMenuController);
        // OpenMenu arrives by SendMessage with the panel name as its one argument, and it shows
        // the shared background along with the named panel.
        menu.SendMessage("OpenMenu", "HelpMenu");
        Assert.True(Shown("MenuBackground"));
        Assert.True(Shown("HelpMenu"));
        controller.MakeTransition("BonusMenu");
        Assert.False(Shown("HelpMenu"));
        Assert.True(Shown("BonusMenu"));
        controller.CloseMenu();
        Assert.False(Shown("BonusMenu"));
        Assert.False(Shown("MenuBackground"));

        bool rated = false;
        // The callback runs when the rate menu is closed, which the flag confirms after
        // CloseRateMeMenu.
        controller.OpenRateMeWindow(() => rated = true);
        Assert.True(Shown("BlackRateMenu"));
        controller.CloseRateMeMenu();
        Assert.False(Shown("BlackRateMenu"));
        Assert.True(rated);

        Object.Destroy(menu);
        Assert.Null(Manager.GameMenuController);
    }

    [Fact]
    public void SceneHistoryRecordsTheScene()
    {
        TransitionController history = new TransitionController();
        history.SetLastScene(LastScene.Default);
        // transitionList is private, so it is read by reflection. One SetLastScene leaves exactly
        // that scene in the list.
        FieldInfo list = typeof(TransitionController).GetField("transitionList", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(new[] { LastScene.Default }, (List<LastScene>)list.GetValue(history));
    }
}

/*
 * Builds the game's scenes in code. Boot makes the single object of the first scene. Ui makes the
 * UI scene under a root that stays inactive until the last step. Node, Add, Label and Sprite are
 * the building helpers. Node parents a new GameObject. Add attaches a component and sets its
 * fields by name through reflection. Label and Sprite put a widget on a new child. Order matters
 * in Ui: the walkthrough tiles look up WalkthroughsMenu by name, so the panel loop must run first,
 * and the alert controller must exist before the tiles that hold it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using EscapeEngine;
using EscapeEngine.UILogic;

/// <summary>
/// The game's scenes as their scene files hold them: objects, components and serialized fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The first scene: it only checks the expansion file and loads StartMenu.
    /// </summary>
    public static void Boot()
    {
        // DownloadObb is the only component here; Program then runs frames until
        // Application.loadedLevelName is set.
        new GameObject("Boot").AddComponent<DownloadObb>();
    }

    /// <summary>
    /// The UI scene. Its objects are made under an inactive root, so that they wake once their
    /// fields are filled.
    /// </summary>
    public static void Ui()
    {
        GameObject root = new GameObject("UI Root");
        // The root is switched off before anything goes under it, so no child is active in the
        // hierarchy until the root is switched on at the end.
        root.SetActive(false);
        Add<Camera>(Node("Camera", root));
        Add<PackConfigManager>(Node("PackConfigManager", root));
        Add<BlackoutController>(Sprite("Blackout", root, "blackout", 1024, 768).gameObject);

        GameObject alert = Node("Alert", root);
        // Each name must match a field declared on AlertUIController. If it does not, GetField
        // returns null and the SetValue call throws.
        AlertUIController alertController = Add<AlertUIController>(alert, "resultCaption", Label("Caption", alert, ""),
            "resultText", Label("Text", alert, ""), "alertPanel", Add<UIPanel>(alert), "background", Sprite("Background", alert, "", 335, 236));
        // The alert starts hidden, but its controller is still handed to every walkthrough tile
        // below.
        alert.SetActive(false);

        GameObject menu = Node("Menu", root);
        // The words alternate between a field name and an object name. The loop swaps each object
        // name at an odd index for the UIPanel it creates. For example, "MenuBackground" at index
        // 1 becomes a panel set into backgroundPanel. The array then has the name, value shape
        // that Add expects.
        object[] panels = ("backgroundPanel MenuBackground helpMenuPanel HelpMenu gameplayOptionsMenu GameplayOptionsMenu bonusMenu BonusMenu " +
            "howToPlayMenu HowToPlayMenu walkthroughsMenu WalkthroughsMenu moreGamesMenu MoreGamesMenu rateMenu RateMenu " +
            "blackRateMenu BlackRateMenu watchMenu WatchVideoMenu lockNextLevelMenu LockNextLevelMenu winGameMenu WinGameMenu").Split(' ').ToArray<object>();
        for (int i = 1; i < panels.Length; i += 2)
        {
            // Each panel is a label whose text is its own name, so the printed screen shows which
            // panel is open.
            GameObject panel = Label((string)panels[i], menu, (string)panels[i]).gameObject;
            panels[i] = Add<UIPanel>(panel);
            panel.SetActive(false);
        }
        Add<InGameMenuController>(menu, panels);

        // Three states give three tiles, Tile1 to Tile3; walkthroughs_Close is not used here.
        UIWalkthroughsState[] states = { UIWalkthroughsState.walkthroughs_Complete, UIWalkthroughsState.walkthroughs_Open, UIWalkthroughsState.walkthroughs_Lock };
        for (int i = 1; i <= states.Length; i++)
        {
            // This relies on the panel loop above having already created the object named
            // WalkthroughsMenu.
            GameObject tile = Node("Tile" + i, EngineHost.Find("WalkthroughsMenu"));
            Add<UIButton>(tile);
            WalkthroughsUIController look = Add<WalkthroughsUIController>(tile, "frame", Sprite("Frame", tile, "", 200, 150),
                "levelImage", Sprite("Image", tile, "", 180, 120), "ribbon", Sprite("Ribbon", tile, "ribbon", 200, 30),
                "caption", Label("Caption", tile, ""), "statusText", Label("Status", tile, ""));
            // Tile i takes states[i - 1]. Tile2, for example, is Open, with caption "Level 2" and
            // image "level_2".
            look.SetWalkthroughsState(states[i - 1]);
            look.SetCaption("Level " + i);
            look.SetBackgroundImage("level_" + i, true);
            // The level index counts from 1, matching the tile's number.
            Add<WalkthroughsUIClickController>(tile, "alert", alertController).CurrentLevelIndex = i;
        }

        GameObject back = Sprite("BackButton", root, "btn_back", 80, 80).gameObject;
        Add<UIAnchor>(back);
        Add<UIChangeLocationButtonController>(back);
        foreach (string name in new[] { "Room", "Closet" })
        {
            GameObject location = Sprite(name, root, name.ToLower(), 1024, 768).gameObject;
            // Only Room is marked as a root location; both locations start hidden.
            Add<Location>(location, "isRoot", name == "Room");
            location.SetActive(false);
        }

        GameObject ad = Node("AdBanner", root);
        Add<AdPanelController>(ad, "adBanerBG", Sprite("AdBannerBackground", ad, "ad_bg", 1024, 100));
        Add<UISizeWithAdController>(Sprite("AdSizedPanel", root, "panel_bg", 800, 500).gameObject);

        // Indexed by each ButtonType's integer value. It needs an entry for every value from zero
        // upward, and holds four.
        ButtonUIController.ShiftPositionVector[] shifts = { ButtonUIController.ShiftPositionVector.Center,
            ButtonUIController.ShiftPositionVector.Left, ButtonUIController.ShiftPositionVector.Right, ButtonUIController.ShiftPositionVector.Center };
        // Each ButtonType gets a button named after it, with a collider, a label showing the name,
        // and a background sprite.
        foreach (ButtonUIController.ButtonType type in Enum.GetValues(typeof(ButtonUIController.ButtonType)))
        {
            GameObject button = Node(type.ToString(), root);
            Add<BoxCollider>(button);
            Label("Label", button, type.ToString());
            Sprite("Background", button, "btn_bg", 100, 40);
            Add<ButtonUIController>(button, "buttonType", type, "shiftPositionVector", shifts[(int)type]);
        }

        Add<UIButtonPlatformChecker>(Sprite("MoreGamesButton", root, "btn_more_games", 90, 90).gameObject,
            "currentButtonType", UIButtonPlatformChecker.UIButtonType.btn_MoreGames);
        Add<UIButtonPlatformChecker>(Sprite("BonusButton", root, "btn_bonus", 90, 90).gameObject,
            "currentButtonType", UIButtonPlatformChecker.UIButtonType.btn_Bonus);

        GameObject share = Node("SharePopup", root);
        Add<FacebookSharingPrefabController>(share, "label", Label("Text", share, ""), "bgSprite", Sprite("Background", share, "", 335, 236));

        // The level's panel shows when a level starts, after PackConfigManager is told which.
        Add<UIGamePlayPanelControllerWithRate>(Node("GamePlayPanel", root)).gameObject.SetActive(false);
        Add<RatePromptOnStart>(Node("RateMe", root));
        // Switching the root on last means every component already has its fields set when the
        // scene comes alive.
        root.SetActive(true);
    }

    private static GameObject Node(string name, GameObject parent)
    {
        GameObject node = new GameObject(name);
        node.transform.parent = parent.transform;
        return node;
    }

    /// <summary>
    /// Adds a component and fills its fields, given as name, value, name, value...
    /// </summary>
    private static T Add<T>(GameObject node, params object[] fields) where T : Component, new()
    {
        T component = node.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Only fields declared on T or public ones inherited are found, since these flags skip
            // private fields of base classes. An odd number of arguments makes fields[i + 1] run
            // past the end of the array.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Add<UILabel>(Node(name, parent));
        label.text = text;
        return label;
    }

    private static UISprite Sprite(string name, GameObject parent, string spriteName, int width, int height)
    {
        UISprite sprite = Add<UISprite>(Node(name, parent));
        sprite.spriteName = spriteName;
        sprite.width = width;
        sprite.height = height;
        return sprite;
    }
}

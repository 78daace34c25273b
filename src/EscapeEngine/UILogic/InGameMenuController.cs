/*
 * Switches between the in-game menu panels, keeping one panel at a time visible over a shared
 * background panel. Awake maps menu names to panels and registers this controller with
 * GameManager, and OnDestroy undoes that. MakeTransition hides the panel named in currentMenu,
 * shows the requested one and records its name. CloseMenu hides both the panel and the background
 * and resets the name. The rate-me panel sits outside the map and has its own callback, which runs
 * when it is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class InGameMenuController : MonoBehaviour
    {
        [SerializeField]
        private UIPanel backgroundPanel;

        [SerializeField]
        private UIPanel helpMenuPanel;

        [SerializeField]
        private UIPanel gameplayOptionsMenu;

        [SerializeField]
        private UIPanel bonusMenu;

        [SerializeField]
        private UIPanel howToPlayMenu;

        [SerializeField]
        private UIPanel walkthroughsMenu;

        [SerializeField]
        private UIPanel moreGamesMenu;

        [SerializeField]
        private UIPanel rateMenu;

        [SerializeField]
        private UIPanel blackRateMenu;

        [SerializeField]
        private UIPanel watchMenu;

        [SerializeField]
        private UIPanel lockNextLevelMenu;

        [SerializeField]
        private UIPanel winGameMenu;

        /// <summary>
        /// Keys are the names callers pass in, and an unknown name makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, UIPanel> menuDic;

        /// <summary>
        /// Name of the panel to hide on the next transition, reset to GameplayOptionsMenu on close
        /// so that hiding it then is harmless.
        /// </summary>
        private string currentMenu;

        private Action callbackAction;

        private GameManager _gameManager;

        private void Awake()
        {
            this.menuDic = new Dictionary<string, UIPanel>();
            this.menuDic.Add("HelpMenu", this.helpMenuPanel);
            this.menuDic.Add("GameplayOptionsMenu", this.gameplayOptionsMenu);
            this.menuDic.Add("BonusMenu", this.bonusMenu);
            this.menuDic.Add("HowToPlayMenu", this.howToPlayMenu);
            this.menuDic.Add("WalkthroughsMenu", this.walkthroughsMenu);
            this.menuDic.Add("MoreGamesMenu", this.moreGamesMenu);
            this.menuDic.Add("RateMenu", this.rateMenu);
            this.menuDic.Add("WatchVideoMenu", this.watchMenu);
            this.menuDic.Add("LockNextLevelMenu", this.lockNextLevelMenu);
            this.menuDic.Add("WinGameMenu", this.winGameMenu);
            this.currentMenu = "GameplayOptionsMenu";
            this._gameManager = MonoSingleton<GameManager>.Instance;
            // Lets GameManager reach this controller, and OnDestroy clears the reference again.
            this._gameManager.GameMenuController = this;
        }

        private void OnDestroy()
        {
            // Equals(null) also catches a GameManager that Unity has already destroyed while the
            // C# reference is still set.
            if (this._gameManager != null && !_gameManager.Equals(null))
            {
                this._gameManager.GameMenuController = null;
            }
            this.menuDic.Clear();
        }

        public void MakeTransition(string newPanelMenu)
        {
            // Hiding comes before showing, so when newPanelMenu equals currentMenu the panel still
            // ends up visible.
            NGUITools.SetActive(this.menuDic[this.currentMenu].gameObject, false);
            NGUITools.SetActive(this.menuDic[newPanelMenu].gameObject, true);
            // The background is turned on whenever it is inactive, so any transition leaves it
            // showing.
            if (!this.backgroundPanel.gameObject.activeSelf)
            {
                NGUITools.SetActive(this.backgroundPanel.gameObject, true);
            }
            this.currentMenu = newPanelMenu;
        }

        public void OpenMenu(string startPanelMenu)
        {
            NGUITools.SetActive(this.backgroundPanel.gameObject, true);
            this.MakeTransition(startPanelMenu);
        }

        public void OpenMenu(string startPanelMenu, bool showStandardBackground)
        {
            NGUITools.SetActive(this.backgroundPanel.gameObject, showStandardBackground);
            this.MakeTransition(startPanelMenu);
        }

        public void CloseMenu()
        {
            NGUITools.SetActive(this.menuDic[this.currentMenu].gameObject, false);
            NGUITools.SetActive(this.backgroundPanel.gameObject, false);
            this.currentMenu = "GameplayOptionsMenu";
        }

        /// <summary>
        /// Replaces any earlier callback, which is run only by CloseRateMeMenu.
        /// </summary>
        public void OpenRateMeWindow(Action rateMeCallbackAction)
        {
            NGUITools.SetActive(this.blackRateMenu.gameObject, true);
            this.callbackAction = rateMeCallbackAction;
        }

        public void CloseRateMeMenu()
        {
            NGUITools.SetActive(this.blackRateMenu.gameObject, false);
            if (this.callbackAction != null)
            {
                this.callbackAction();
            }
        }
    }
}

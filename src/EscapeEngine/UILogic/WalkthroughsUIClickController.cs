/*
 * Handles a tap on a walkthrough tile by reading the tile's state from the
 * WalkthroughsUIController on the same object. Completed tiles open BonusMenu. Tiles that are
 * neither completed nor closed store their level index as the manager's current video index and
 * ask the manager to check internet access. With access, WalkthroughsMenu is recorded as the
 * return target for the watch-video transition and WatchVideoMenu opens; without it, an
 * internet-error alert is shown. Each screen change goes through the menu controller when one
 * exists and otherwise loads a scene directly.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class WalkthroughsUIClickController : MonoBehaviour
    {
        [SerializeField]
        private AlertUIController alert;

        /// <summary>
        /// Stays -1 until CurrentLevelIndex is set, and that value is what gets copied into the
        /// manager's video index on click.
        /// </summary>
        private int index = -1;

        public int CurrentLevelIndex
        {
            get { return index; }
            set { index = value; }
        }

        private void OnClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");

            if (MonoSingleton<GameManager>.Instance.GameMenuController != null) 
            {
                if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() == UIWalkthroughsState.walkthroughs_Complete)
                {
                    MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("BonusMenu");
                }
                else
                {
                    // Closed tiles ignore the tap; any other state that isn't Complete, such as
                    // Open or Lock, starts the video path.
                    if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() != UIWalkthroughsState.walkthroughs_Close)
                    {
                        MonoSingleton<GameManager>.Instance.CurrentVideoIndex = index;
                        // Both outcomes are passed as callbacks, and the manager decides which one
                        // runs.
                        MonoSingleton<GameManager>.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
                    }
                }
            }
            else
            {
                if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() == UIWalkthroughsState.walkthroughs_Complete)
                {
                    Application.LoadLevel("BonusMenu");
                }
                else
                {
                    if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() != UIWalkthroughsState.walkthroughs_Close)
                    {
                        MonoSingleton<GameManager>.Instance.CurrentVideoIndex = index;
                        MonoSingleton<GameManager>.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
                    }
                }
            }
        }

        private void IsInternetAction()
        {
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                // Both branches write the same return target; they differ only in how the video
                // menu is opened.
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
                Application.LoadLevel("WatchVideoMenu");
            }
        }

        private void NotInternetAction()
        {
            Debug.Log("Start");
            // With no alert assigned, the missing connection is only logged.
            if (alert != null)
            {
                alert.SetAlertState(UIMiniMenuState.state_InternetError);
            }
        }
    }
}

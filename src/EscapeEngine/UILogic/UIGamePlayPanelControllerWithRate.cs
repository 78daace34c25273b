/*
 * Decides on Start whether the gameplay panel should ask the player for a rating and stores the
 * answer in GameManager.NeedRate. Two PlayerPrefs values persist across sessions: WasRate, and
 * LastRatedLevel, the highest level at which a prompt was allowed. A prompt is allowed only in
 * pack 0 at level index 3 or 7, once per level in rising order, and never after WasRate is set.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class UIGamePlayPanelControllerWithRate : UIGamePlayPanelController
    {
        private bool rateAlertCreated;

        private GameObject rateAlert;

        public static bool WasRate
        {
            get
            {
                // The first read creates the key with 0 and saves it, so a missing key reads as
                // false.
                if (!PlayerPrefs.HasKey("WasRate"))
                {
                    PlayerPrefs.SetInt("WasRate", 0);
                    PlayerPrefs.Save();
                }
                return PlayerPrefs.GetInt("WasRate") != 0;
            }
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("WasRate", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("WasRate", 0);
                }
                PlayerPrefs.Save();
            }
        }

        public static int LastRatedLevel
        {
            get
            {
                if (!PlayerPrefs.HasKey("LastRateLevel"))
                {
                    PlayerPrefs.SetInt("LastRateLevel", 0);
                    PlayerPrefs.Save();
                }
                return PlayerPrefs.GetInt("LastRateLevel");
            }
            set
            {
                PlayerPrefs.SetInt("LastRateLevel", value);
                PlayerPrefs.Save();
            }
        }

        private void Start()
        {
            // The && short-circuits, so NeedToShowRateMenu, which writes LastRatedLevel, runs only
            // while WasRate is false.
            if (!WasRate && NeedToShowRateMenu())
            {
                MonoSingleton<GameManager>.Instance.NeedRate = true;
            }
            else
            {
                MonoSingleton<GameManager>.Instance.NeedRate = false;
            }
        }

        private bool NeedToShowRateMenu()
        {
            bool needToShow = false;
            if (MonoSingleton<PackConfigManager>.Instance.ActualPackIndex == 0 &&
                (
                    MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex == 3 ||
                    MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex == 7
                ))
            {
                needToShow = true;
            }
            if (needToShow)
            {
                // Tracing it: at level 3 for the first time, 0 < 3, so the prompt shows and 3 is
                // stored. Revisiting 3 gives 3 >= 3, so no prompt. At level 7, 3 < 7, so it shows
                // and 7 is stored, after which level 3 is never prompted again.
                if (LastRatedLevel >= MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex)
                {
                    needToShow = false;
                }
                else
                {
                    // Stored when the decision is made, whether or not the player goes on to rate.
                    LastRatedLevel = MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex;
                }
            }
            return needToShow;
        }
    }
}

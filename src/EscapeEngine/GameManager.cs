using System;
using System.Collections.Generic;
using UnityEngine;

using EscapeEngine.UILogic;

namespace EscapeEngine
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Raised on every set of bIsAdsEnabled.
        /// </summary>
        public event Action OnAdChanged;

        private bool adsEnabled = true;

        public Dictionary<TransitionMenuType, string> lastTransition = new Dictionary<TransitionMenuType, string>();

        /// <summary>
        /// Ads are on until the game turns them off.
        /// </summary>
        public bool bIsAdsEnabled
        {
            get { return adsEnabled; }
            set
            {
                adsEnabled = value;
                if (OnAdChanged != null)
                {
                    OnAdChanged();
                }
            }
        }

        /// <summary>
        /// Set by the scene's InGameMenuController while it lives.
        /// </summary>
        public InGameMenuController GameMenuController { get; set; }

        public AudioManager AudioManager
        {
            get { return MonoSingleton<AudioManager>.Instance; }
        }

        public int CurrentVideoIndex { get; set; }

        public bool NeedRate { get; set; }

        public void IsInternetAvailable(Action available, Action notAvailable)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                available();
            }
            else
            {
                notAvailable();
            }
        }
    }
}

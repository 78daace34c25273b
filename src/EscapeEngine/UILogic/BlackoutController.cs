using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// The scene's one blackout, a dimming sprite that is hidden until an alert shows it.
    /// </summary>
    public class BlackoutController : MonoBehaviour
    {
        private static BlackoutController blackout;

        private void Awake()
        {
            blackout = this;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// An owner makes the blackout that owner's sibling, so it dims what lies behind it.
        /// </summary>
        public static void SetEnableBlackout(bool enable, GameObject owner = null)
        {
            if (owner != null)
            {
                blackout.transform.parent = owner.transform.parent;
            }
            blackout.gameObject.SetActive(enable);
        }
    }
}

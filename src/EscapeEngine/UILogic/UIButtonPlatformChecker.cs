/*
 * Deactivates its game object at Awake when the button is set to the MoreGames type; Bonus
 * buttons, the default, stay active.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class UIButtonPlatformChecker : MonoBehaviour 
    {
        public enum UIButtonType
        {
            btn_MoreGames,
            btn_Bonus
        }

        public UIButtonType currentButtonType = UIButtonType.btn_Bonus;

        private void Awake()
        {
            if(currentButtonType == UIButtonType.btn_MoreGames)
            {
                gameObject.SetActive(false);
            }
        }
    }
}

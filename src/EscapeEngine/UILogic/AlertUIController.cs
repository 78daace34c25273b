/*
 * Shows a modal alert for purchase results, loading and connection errors. SetAlertState is the
 * only entry point: it records the state, then restyles the background sprite and the caption's
 * text, size and height, shows or hides the detail label, activates the object and enables a
 * blackout tied to it. state_Close reverses that by turning the blackout off and deactivating the
 * object. Set purchaseType before switching to state_Purchased, because the detail text is chosen
 * from it at that moment. OnClick closes only the result states, so a loading alert cannot be
 * dismissed by tapping.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class AlertUIController : MonoBehaviour
    {
        [SerializeField]
        private UILabel resultCaption;

        [SerializeField]
        private UILabel resultText;

        [SerializeField]
        private UIPanel alertPanel;

        [SerializeField]
        private UISprite background;

        /// <summary>
        /// Read only when entering state_Purchased, so it must already hold the bought pack when
        /// SetAlertState is called.
        /// </summary>
        public PurchaseIDType purchaseType;

        /// <summary>
        /// Starts closed, so OnClick does nothing until an alert has been shown.
        /// </summary>
        private UIMiniMenuState menuState = UIMiniMenuState.state_Close;

        public void SetAlertState(UIMiniMenuState newState)
        {
            menuState = newState;
            // localPosition is a struct copy: each case changes only y (0 or -30) and writes it
            // back, so x and z keep their authored values.
            var position = resultCaption.transform.localPosition;
            switch (menuState)
            {
                case UIMiniMenuState.state_Purchased:
                {
                background.spriteName = "alert_complete_bg";
                background.width = 335;
                background.height = 236;
                resultCaption.text = Localization.Get("purchase_success");
                position.y = 0;
                resultCaption.transform.localPosition = position;
                resultCaption.fontSize = 24;
                resultCaption.enabled = true;
                SetPurchaseResultTextForAlertType();
                resultText.enabled = true;
                gameObject.SetActive(true);
                // The blackout is enabled with this object passed in, while the close case
                // disables it without one.
                BlackoutController.SetEnableBlackout(true, gameObject);
                break;
                }
                case UIMiniMenuState.state_Error:
                {
                background.spriteName = "alert_error_bg";
                background.width = 335;
                background.height = 236;
                resultCaption.text = Localization.Get("purchase_wrong");
                position.y = -30;
                resultCaption.transform.localPosition = position;
                resultCaption.fontSize = 24;
                resultCaption.enabled = true;
                resultText.enabled = false;
                gameObject.SetActive(true);
                BlackoutController.SetEnableBlackout(true, gameObject);
                break;
                }
                case UIMiniMenuState.state_Loading:
                {
                background.spriteName = "alert_loading_bg";
                background.width = 314;
                background.height = 154;
                resultCaption.text = Localization.Get("loading");
                position.y = 0;
                resultCaption.transform.localPosition = position;
                resultCaption.fontSize = 36;
                resultCaption.enabled = true;
                resultText.enabled = false;
                gameObject.SetActive(true);
                BlackoutController.SetEnableBlackout(true, gameObject);
                break;
                }
                case UIMiniMenuState.state_InternetError:
                {
                background.spriteName = "alert_error_bg";
                background.width = 335;
                background.height = 236;
                resultCaption.text = Localization.Get("internet_is_not_available");
                position.y = -30;
                resultCaption.transform.localPosition = position;
                resultCaption.fontSize = 24;
                resultCaption.enabled = true;
                resultText.enabled = false;
                gameObject.SetActive(true);
                BlackoutController.SetEnableBlackout(true, gameObject);
                break;
                }
                // Closing only hides the object and leaves the labels as they were, which is why
                // every showing case sets each property it relies on again.
                case UIMiniMenuState.state_Close:
                {
                BlackoutController.SetEnableBlackout(false);
                gameObject.SetActive(false);
                break;
                }
            }
        }

        /// <summary>
        /// Pack1 and Pack2 each get their own localized message, and any other purchaseType falls
        /// back to the generic "purchased" text.
        /// </summary>
        private void SetPurchaseResultTextForAlertType()
        {
            if (purchaseType == PurchaseIDType.Pack1)
            {
                resultText.text = Localization.Get("alert_you_just_bought_bonus_pack1");
            }
            else if (purchaseType == PurchaseIDType.Pack2)
            {
                resultText.text = Localization.Get("alert_you_just_bought_bonus_pack2");
            }
            else
            {
                resultText.text = Localization.Get("purchased");
            }
        }

        private void OnClick()
        {
            // Loading and Close are left out, so a click during loading leaves the alert open
            // until code changes the state.
            if (menuState == UIMiniMenuState.state_Purchased ||
                    menuState == UIMiniMenuState.state_Error ||
                    menuState == UIMiniMenuState.state_InternetError)
            {
                SetAlertState(UIMiniMenuState.state_Close);
            }
        }
    }
}

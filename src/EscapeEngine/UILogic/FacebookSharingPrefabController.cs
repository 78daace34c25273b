/*
 * Shows the outcome of a sharing attempt. On Start it reparents itself under a camera found in the
 * scene, 50 units above that camera's center at unit scale. SetUIType picks the localized text and
 * background sprite for success or failure, and a click destroys the popup.
 */
using System;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class FacebookSharingPrefabController : MonoBehaviour
    {
        public enum FacebookAlertType
        {
            alertSuccess,
            alertFaild
        }

        [SerializeField]
        private UILabel label;

        [SerializeField]
        private UISprite bgSprite;

        private void Start()
        {
            // FindObjectOfType returns one active camera, so when the scene has several, which one
            // becomes the parent is not fixed.
            transform.parent = UnityEngine.Object.FindObjectOfType<Camera>().transform;
            transform.localPosition = Vector3.zero + Vector3.up * 50;
            transform.localScale = Vector3.one;
        }

        public void SetUIType(FacebookAlertType facebookAlertType)
        {
            // Any value other than alertSuccess is shown as a failure, and either field may be
            // left unassigned without error.
            if (facebookAlertType == FacebookAlertType.alertSuccess)
            {
                if (label != null)
                {
                    label.text = Localization.Get("facebook_success_shared");
                }
                if (bgSprite != null)
                {
                    bgSprite.spriteName = "alert_complete_bg";
                }
            }
            else
            {
                if (label != null)
                {
                    label.text = Localization.Get("facebook_failed_shared");
                }
                if (bgSprite != null)
                {
                    bgSprite.spriteName = "alert_error_bg";
                }
            }
        }

        private void OnClick()
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}

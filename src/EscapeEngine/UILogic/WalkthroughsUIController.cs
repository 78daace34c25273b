/*
 * Controls the look of one walkthrough tile. Setting a state stores it and updates the frame
 * sprite, the button's normal sprite, the status text and the caption colour to match. The tile
 * also exposes setters for the caption text and level image. The click controller on the same
 * object reads the stored state back through GetWalkthroughsState to decide what a tap does.
 */
using System;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class WalkthroughsUIController : MonoBehaviour
    {
        [SerializeField]
        private UISprite frame;
        [SerializeField]
        private UISprite levelImage;
        [SerializeField]
        private UISprite ribbon;
        [SerializeField]
        private UILabel caption;
        [SerializeField]
        private UILabel statusText;

        /// <summary>
        /// Holds the enum's zero value until SetWalkthroughsState is first called.
        /// </summary>
        private UIWalkthroughsState walkthroughsState;

        public void SetWalkthroughsState(UIWalkthroughsState newState)
        {
            walkthroughsState = newState;
            // The tile must carry a UIButton, because every case writes normalSprite with no null
            // check; frame and statusText, by contrast, are optional.
            UIButton button = GetComponent<UIButton>();

            // A state not listed here is still stored, but the visuals are left as they were.
            switch (newState)
            {
                case UIWalkthroughsState.walkthroughs_Complete:
                    if (frame != null)
                    {
                        frame.spriteName = "frame_complete";
                    }
                    // In every case the button's normal sprite gets the same name as the frame, so
                    // the idle button matches the frame.
                    button.normalSprite = "frame_complete";
                    if (statusText != null)
                    {
                        statusText.text = "Completed";
                        statusText.color = new Color(0.05490196f, 0.627451f, 0.019607844f);
                    }
                    // The caption is green for Complete, near-white for Open and Close, and grey
                    // for Lock.
                    caption.color = new Color(0.09803922f, 1f, 0.05882353f);

                    break;
                case UIWalkthroughsState.walkthroughs_Open:
                    if (frame != null)
                    {
                        frame.spriteName = "frame";
                    }
                    button.normalSprite = "frame";
                    if (statusText != null)
                    {
                        // Open and Close clear the status text, so a tile that was Completed or
                        // Locked loses its label.
                        statusText.text = String.Empty;
                    }
                    caption.color = new Color(0.98039216f, 0.98039216f, 0.98039216f);

                    break;
                case UIWalkthroughsState.walkthroughs_Close:
                    
                    if (frame != null)
                    {
                        frame.spriteName = "frame_close";
                    }
                    button.normalSprite = "frame_close";

                    if (statusText != null)
                    {
                        statusText.text = String.Empty;
                    }
                    caption.color = new Color(0.98039216f, 0.98039216f, 0.98039216f);

                    break;
                case UIWalkthroughsState.walkthroughs_Lock:
                    if (frame != null)
                    {
                        frame.spriteName = "frame_lock";
                    }
                    button.normalSprite = "frame_lock";
                    if (statusText != null)
                    {
                        statusText.text = "Locked";
                        statusText.color = new Color(0.37254903f, 0.3529412f, 0.3529412f);
                    }
                    caption.color = new Color(0.5294118f, 0.50980395f, 0.50980395f);
                    break;
            }
        }

        public UIWalkthroughsState GetWalkthroughsState()
        {
            return walkthroughsState;
        }

        public void SetCaption(string strCaption)
        {
            caption.text = strCaption;
        }

        /// <summary>
        /// Width and height are read before the sprite name changes. When bSizeAsInPrefab is true
        /// they are written back afterwards, restoring the size the widget had before the swap.
        /// </summary>
        public void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
        {
            int sizeX = levelImage.width;
            int sizeY = levelImage.height;
            levelImage.spriteName = imgAtlasName;
            if (bSizeAsInPrefab)
            {
                levelImage.width = sizeX;
                levelImage.height = sizeY;
            }
        }
    }
}

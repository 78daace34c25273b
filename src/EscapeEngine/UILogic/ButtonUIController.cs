/*
 * Sizes a button for the current language, once, in Start. By buttonType it picks one of four
 * button configs from the language config and reads font size, background width and height, and a
 * shift distance. It applies these to the child label, the child sprite and the BoxCollider, so
 * the clickable area matches the drawn size. It then moves the button left or right by the shift
 * distance. Later changes to the language or to buttonType are not reapplied.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class ButtonUIController : MonoBehaviour
    {
        public enum ButtonType
        {
            BaseButton,
            SpecialButton1,
            SpecialButton2,
            BigButton
        }
        public enum ShiftPositionVector
        {
            Center,
            Left,
            Right
        }

        /// <summary>
        /// Chooses which per-language config block supplies the sizes.
        /// </summary>
        public ButtonType buttonType;

        /// <summary>
        /// Center leaves the position alone, while Left and Right move the button by shiftDistance.
        /// </summary>
        public ShiftPositionVector shiftPositionVector;

        /// <summary>
        /// This and the following size fields are filled from the config in Start and are not read
        /// anywhere else.
        /// </summary>
        private int fontSize;

        private int buttonWidth;

        private int buttonHeight;

        private int shiftDistance;

        private float fontPercentSize;

        private float bgPercentSize;

        private void Start()
        {
            // The first UILabel and UISprite found on this object or its children are the ones
            // resized.
            UILabel label = GetComponentInChildren<UILabel>();
            UISprite background = GetComponentInChildren<UISprite>();
            Language languageConfig = SettingsSystem.ApplicationSettings.Get<FontConfig>().GetLanguageConfig();
            if (this.buttonType == ButtonType.BaseButton)
            {
                this.fontSize = languageConfig.UIBaseButtonConfig.GetFontSize();
                this.buttonWidth = languageConfig.UIBaseButtonConfig.GetBackgroundWidth();
                this.buttonHeight = languageConfig.UIBaseButtonConfig.GetBackgroundHeight();
                this.shiftDistance = languageConfig.UIBaseButtonConfig.GetShiftDistance();
            }
            else if (this.buttonType == ButtonType.SpecialButton1)
            {
                this.fontSize = languageConfig.UISpecialButton1Config.GetFontSize();
                this.buttonWidth = languageConfig.UISpecialButton1Config.GetBackgroundWidth();
                this.buttonHeight = languageConfig.UISpecialButton1Config.GetBackgroundHeight();
                this.shiftDistance = languageConfig.UISpecialButton1Config.GetShiftDistance();
            }
            else if (this.buttonType == ButtonType.SpecialButton2)
            {
                this.fontSize = languageConfig.UISpecialButton2Config.GetFontSize();
                this.buttonWidth = languageConfig.UISpecialButton2Config.GetBackgroundWidth();
                this.buttonHeight = languageConfig.UISpecialButton2Config.GetBackgroundHeight();
                this.shiftDistance = languageConfig.UISpecialButton2Config.GetShiftDistance();
            }
            else if (this.buttonType == ButtonType.BigButton)
            {
                this.fontSize = languageConfig.UIBigButtonConfig.GetFontSize();
                this.buttonWidth = languageConfig.UIBigButtonConfig.GetBackgroundWidth();
                this.buttonHeight = languageConfig.UIBigButtonConfig.GetBackgroundHeight();
                this.shiftDistance = languageConfig.UIBigButtonConfig.GetShiftDistance();
            }
            else
            {
                // Reached only for a value outside the four named members, such as an int cast to
                // ButtonType, and it falls back to the base button sizes.
                Debug.Log("Incorrect state");
                this.fontSize = languageConfig.UIBaseButtonConfig.GetFontSize();
                this.buttonWidth = languageConfig.UIBaseButtonConfig.GetBackgroundWidth();
                this.buttonHeight = languageConfig.UIBaseButtonConfig.GetBackgroundHeight();
                this.shiftDistance = languageConfig.UIBaseButtonConfig.GetShiftDistance();
            }
            label.fontSize = this.fontSize;
            background.width = this.buttonWidth;
            background.height = this.buttonHeight;
            // The collider size is a struct copy: x and y are replaced by the button size, z is
            // kept, and the result is written back.
            Vector3 size = gameObject.GetComponent<BoxCollider>().size;
            size.x = this.buttonWidth;
            size.y = this.buttonHeight;
            gameObject.GetComponent<BoxCollider>().size = size;
            if (this.shiftPositionVector == ShiftPositionVector.Left)
            {
                // The shift is added to the authored position, so with shiftDistance 20 and Left a
                // button at x 100 ends at x 80. Start runs once, so the shift is applied once.
                gameObject.transform.localPosition += Vector3.left * this.shiftDistance;
            }
            else if (this.shiftPositionVector == ShiftPositionVector.Right)
            {
                gameObject.transform.localPosition += Vector3.right * this.shiftDistance;
            }
        }
    }
}

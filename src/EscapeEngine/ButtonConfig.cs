using System.Xml.Serialization;

namespace EscapeEngine
{
    /// <summary>
    /// The label font size, background size and sideways shift of one button type.
    /// </summary>
    public class ButtonConfig
    {
        [XmlAttribute]
        public int FontSize;

        [XmlAttribute]
        public int BackgroundWidth;

        [XmlAttribute]
        public int BackgroundHeight;

        [XmlAttribute]
        public int ShiftDistance;

        public int GetFontSize()
        {
            return FontSize;
        }

        public int GetBackgroundWidth()
        {
            return BackgroundWidth;
        }

        public int GetBackgroundHeight()
        {
            return BackgroundHeight;
        }

        public int GetShiftDistance()
        {
            return ShiftDistance;
        }
    }
}

using System.Xml.Serialization;

namespace EscapeEngine
{
    /// <summary>
    /// One language's entry of FontConfig: a size for each button type.
    /// </summary>
    public class Language
    {
        [XmlAttribute]
        public string Name;

        public ButtonConfig UIBaseButtonConfig;

        public ButtonConfig UISpecialButton1Config;

        public ButtonConfig UISpecialButton2Config;

        public ButtonConfig UIBigButtonConfig;
    }
}

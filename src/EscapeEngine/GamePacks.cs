namespace EscapeEngine
{
    /// <summary>
    /// The packs of levels, kept by UserSettings in PackConfig.xml.
    /// </summary>
    public class GamePacks
    {
    }
}

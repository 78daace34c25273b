namespace EscapeEngine
{
    /// <summary>
    /// The player's preferences, kept by UserSettings in UserPrefs.xml.
    /// </summary>
    public class UserPrefs
    {
    }
}

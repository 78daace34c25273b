namespace EscapeEngine
{
    /// <summary>
    /// The player's data, kept by UserSettings in UserData.xml.
    /// </summary>
    public class UserData
    {
    }
}

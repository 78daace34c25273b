using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// The panel shown while a level is played.
    /// </summary>
    public class UIGamePlayPanelController : MonoBehaviour
    {
    }
}

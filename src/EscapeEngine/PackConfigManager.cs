using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// The pack and level being played, set by the level that starts.
    /// </summary>
    public class PackConfigManager : MonoBehaviour
    {
        public int ActualPackIndex { get; set; }

        public int ActualLevelIndex { get; set; }
    }
}

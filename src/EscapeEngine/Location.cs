using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// One place of the scene that the player can walk into.
    /// </summary>
    public class Location : MonoBehaviour
    {
        /// <summary>
        /// Set on the places that have nowhere to go back to.
        /// </summary>
        [SerializeField]
        private bool isRoot;

        public bool IsRoot
        {
            get { return isRoot; }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// The locations the player has walked into, the current one on top. Only the current one is
    /// shown.
    /// </summary>
    public class LocationManager : MonoBehaviour
    {
        public event Action<Location> OnSwitchLocationEvent;

        private readonly Stack<Location> locations = new Stack<Location>();

        public void SwitchLocation(Location location)
        {
            if (locations.Count > 0)
            {
                locations.Peek().gameObject.SetActive(false);
            }
            locations.Push(location);
            ShowCurrentLocation();
        }

        /// <summary>
        /// Goes back to the previous location; on the first one it does nothing.
        /// </summary>
        public void PopLocation()
        {
            if (locations.Count > 1)
            {
                locations.Pop().gameObject.SetActive(false);
                ShowCurrentLocation();
            }
        }

        private void ShowCurrentLocation()
        {
            Location location = locations.Peek();
            location.gameObject.SetActive(true);
            if (OnSwitchLocationEvent != null)
            {
                OnSwitchLocationEvent(location);
            }
        }
    }
}

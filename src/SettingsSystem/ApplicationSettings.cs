using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettingsSystem
{
    /// <summary>
    /// Static facade over one Settings&lt;Keys&gt; that reads and writes under
    /// persistentDataPath/ApplicationSettings and is seeded from Resources/ApplicationSettings.
    /// </summary>
    public class ApplicationSettings
    {
        static Settings<Keys> _settings;

        static ApplicationSettings()
        {
            string defaultPath = "ApplicationSettings";
            string currentPath = Application.persistentDataPath + "/ApplicationSettings";

            Dictionary<Type, string> noneFileName = new Dictionary<Type, string>() {
                {typeof(EscapeEngine.FontConfig), "FontConfig"}
            };

            _settings = new Settings<Keys>(defaultPath, currentPath, new Dictionary<Keys, string>(), noneFileName);
        }

        /// <summary>
        /// Get data by Type.
        /// </summary>
        /// <typeparam name="T"> Type of data.</typeparam>
        /// <returns>Type of data.</returns>
        public static T Get<T>()
        {
            return _settings.Get<T>();
        }

        /// <summary>
        /// Application settings are read by type only, under the default key.
        /// </summary>
        public enum Keys
        {
            None = 0
        }
    }
}

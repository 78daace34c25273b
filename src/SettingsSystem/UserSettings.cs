using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettingsSystem
{
    /// <summary>
    /// Static facade over one Settings&lt;Keys&gt; that reads and writes under
    /// persistentDataPath/UserSettings and is seeded from Resources/UserSettings.
    /// </summary>
    public class UserSettings
    {
        static Settings<Keys> _settings;

        static UserSettings()
        {
            string defaultPath = "UserSettings";
            string currentPath = Application.persistentDataPath + "/UserSettings";

            Dictionary<Keys, string> enumFileName = new Dictionary<Keys, string>(){
                {Keys.GamePacks, "PackConfig"},
                {Keys.UserPrefs, "UserPrefs"},
                {Keys.UserData, "UserData"}
            };

            // The type entries point at the same files as the matching keys. Get<GamePacks>() and
            // Get<GamePacks>(Keys.GamePacks) read the same file but are cached separately, so a
            // Set through one is not seen by the other's cache.
            Dictionary<Type, string> noneFileName = new Dictionary<Type, string>() {
                {typeof(EscapeEngine.GamePacks), "PackConfig"},
                {typeof(EscapeEngine.UserPrefs), "UserPrefs" },
                {typeof(EscapeEngine.UserData), "UserData" }
            };

            _settings = new Settings<Keys>(defaultPath, currentPath, enumFileName, noneFileName);

            // Loading and writing back each object guarantees all three files exist on disk after
            // first use. If a bundled default is missing, the throw here fails the static
            // constructor, and every later use of this class throws TypeInitializationException.
            _settings.Set(_settings.Get<EscapeEngine.GamePacks>());

            _settings.Set(_settings.Get<EscapeEngine.UserPrefs>());

            _settings.Set(_settings.Get<EscapeEngine.UserData>());
        }

        /// <summary>
        /// Get data from Settings system by key.
        /// </summary>
        /// <typeparam name="T">Type of data.</typeparam>
        /// <param name="key">Special key for data.</param>
        /// <returns>Type of data.</returns>
        public static T Get<T>(Keys key)
        {
            return _settings.Get<T>(key);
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
        /// Set data with special key.
        /// </summary>
        /// <typeparam name="T">Type of data.</typeparam>
        /// <param name="key">Special key for data.</param>
        /// <param name="data">Type of data.</param>
        public static void Set<T>(Keys key, T data)
        {
            _settings.Set(key, data);
        }

        /// <summary>
        /// Set data.
        /// Note: data saved without key is stored by its type under the default key.
        /// </summary>
        /// <typeparam name="T">Type of data.</typeparam>
        /// <param name="data">Type of data.</param>
        public static void Set<T>(T data)
        {
            _settings.Set(data);
        }

        /// <summary>
        /// This is keys that will be available for read and write data into this type of settings
        /// </summary>
        public enum Keys
        {
            /// <summary>
            /// Must stay 0, because it is default(Keys), which Settings treats as "no key, look up
            /// by type".
            /// </summary>
            None = 0,
            GamePacks,
            UserPrefs,
            UserData
        }
    }
}

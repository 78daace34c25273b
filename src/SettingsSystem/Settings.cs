/*
 * Stores settings objects as XML files and keeps them cached in memory, addressed by an enum key
 * K. Get reads the cache. On a miss, TryLoadData finds the file in currentSettingsDirectory, seeds
 * it first from a Resources text asset under defaultSettingsDirectory if it is absent,
 * deserializes it and caches the result. Set updates the cache, then overwrites the file.
 * default(K) acts as "no key": such values are cached by type in noneKeyDictionary, and their file
 * names come from keyNoneFileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using UnityEngine;

namespace SettingsSystem
{
    /// <summary>
    /// Enum.GetName is called with typeof(K), so K must in practice be an enum.
    /// </summary>
    internal class Settings<K> where K : struct, IConvertible
    {
        private const string fileExtension = "xml";
        private bool isInited = false;

        /// <summary>
        /// Maps a key to a base file name without extension, and keys missing here fall back to the
        /// enum member name.
        /// </summary>
        protected Dictionary<K, string> keyEnumFileName;
        /// <summary>
        /// Maps a type to a base file name for values stored under default(K).
        /// </summary>
        protected Dictionary<Type, string> keyNoneFileName;

        /// <summary>
        /// Path inside Resources holding the bundled default files.
        /// </summary>
        protected string defaultSettingsDirectory = string.Empty;
        /// <summary>
        /// Writable folder where files are created, read and overwritten.
        /// </summary>
        protected string currentSettingsDirectory = string.Empty;

        private Dictionary<Type, object> noneKeyDictionary;
        private Dictionary<K, object> dataDictionary;

        public Settings(
        string defaultSettingsDirectory,
        string currentSettingsDirectory,
        Dictionary<K, string> keyEnumFileName,
        Dictionary<Type, string> keyNoneFileName)
        {
            this.defaultSettingsDirectory = defaultSettingsDirectory;
            this.currentSettingsDirectory = currentSettingsDirectory;
            this.keyEnumFileName = keyEnumFileName;
            this.keyNoneFileName = keyNoneFileName;
        }

        public T Get<T>(K key)
        {
            return GetFromDictionary<T>(key);
        }

        public T Get<T>()
        {
            return GetFromDictionary<T>(default(K));
        }

        public void Set<T>(K key, T data)
        {
            // The cache is updated before the file, so if writing throws, this run still sees the
            // new value.
            SaveToDictionary<T>(key, data);
            SaveToFile<T>(key, data);
        }

        public void Set<T>(T data)
        {
            SaveToDictionary<T>(default(K), data);
            SaveToFile<T>(default(K), data);
        }

        private bool TryLoadData<T>(K key)
        {
            string fileName = null;
            string filePath = null;

            // The default key resolves its file by type and any other key by the key itself,
            // matching SaveToFile.
            if (key.Equals(default(K))) {
                fileName = GetFileNameByType<T>(key);
            }
            else {
                fileName = GetFileNameByKey(key);
            }

            filePath = Path.Combine(currentSettingsDirectory, fileName);

            if (!File.Exists(filePath))
            {
                // Resources.Load takes a path without extension, so "UserPrefs.xml" under the
                // default directory "UserSettings" loads "UserSettings/UserPrefs".
                TextAsset text = (TextAsset)Resources.Load(defaultSettingsDirectory + "/" + Path.GetFileNameWithoutExtension(fileName), typeof(TextAsset));

                if (text == null) {
                    return false;
                }

                if (!Directory.Exists(currentSettingsDirectory)) {
                    Directory.CreateDirectory(currentSettingsDirectory);
                }

                // The bundled text is copied unchanged into a writable file. A write failure
                // returns false, and finally unloads the asset on every path.
                try {
                    using (var writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8)) {
                        writer.Write(text.text);
                    }
                }
                catch (Exception) {
                    return false;
                }
                finally {
                    Resources.UnloadAsset(text);
                }
            }

            // Any read or deserialization error is logged and returns false, which
            // GetFromDictionary turns into KeyNotFoundException.
            try {
                using (var stream = new FileStream(filePath, FileMode.Open)) {
                    using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8)) {
                        var serializer = new XmlSerializer(typeof(T));
                        SaveToDictionary<T>(key, (T)serializer.Deserialize(reader));
                    }
                }
            }
            catch (Exception e) {
                Debug.LogException(e);
                return false;
            }
            return true;
        }

        private T GetFromDictionary<T>(K key)
        {
            if (key.Equals(default(K)))
            {
                // Loads when there is no cache yet or it lacks this type. Later calls are served
                // from memory without rereading the file.
                if ((!isInited && noneKeyDictionary == null) || !noneKeyDictionary.ContainsKey(typeof(T)))
                {
                    if (!TryLoadData<T>(key)) {
                        throw new KeyNotFoundException(String.Format("For key {0} and type {1} data not found", key.ToString(), typeof(T).ToString()));
                    }
                }

                return (T)noneKeyDictionary[typeof(T)];
            }
            else
            {
                if ((!isInited && dataDictionary == null) || !dataDictionary.ContainsKey(key))
                {
                    if (!TryLoadData<T>(key)) {
                        throw new KeyNotFoundException(String.Format("For key {0} and type {1} data not found", key.ToString(), typeof(T).ToString()));
                    }
                }

                return (T)dataDictionary[key];
            }
        }

        private void SaveToDictionary<T>(K key, T data)
        {
            if (key.Equals(default(K)))
            {
                if (noneKeyDictionary == null) {
                    noneKeyDictionary = new Dictionary<Type, object>();
                }

                // Keyed by the runtime type of data, so a derived instance passed as a base T is
                // cached under the derived type.
                noneKeyDictionary[data.GetType()] = data;
            }
            else
            {
                if (dataDictionary == null) {
                    dataDictionary = new Dictionary<K, object>();
                }

                dataDictionary[key] = data;
            }
        }

        private void SaveToFile<T>(K key, T data)
        {
            if (!Directory.Exists(currentSettingsDirectory)) {
                Directory.CreateDirectory(currentSettingsDirectory);
            }

            string fileName = null;

            if (key.Equals(default(K)))
            {
                fileName = GetFileNameByType<T>(key);
            }
            else
            {
                fileName = GetFileNameByKey(key);
            }

            // FileMode.Create truncates any existing file, so the whole file is replaced.
            // Exceptions here are not caught and reach the Set caller.
            using (var xmlfile = new FileStream(Path.Combine(currentSettingsDirectory, fileName), FileMode.Create)) {
                using (var writer = new StreamWriter(xmlfile, System.Text.Encoding.UTF8)) {
                    var serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(writer, data);
                }
            }
        }

        private string GetFileNameByType<T>(K key)
        {
            Type type = typeof(T);

            if (keyNoneFileName.ContainsKey(type)) {
                return keyNoneFileName[type] + "." + fileExtension;
            }
            // Fallback name is the full type name followed by the key's member name, so type
            // ns.Foo with a zero member named None gives "ns.FooNone.xml".
            return type.ToString() + Enum.GetName(typeof(K), key) + "." + fileExtension;
        }

        private string GetFileNameByKey(K key)
        {
            if (keyEnumFileName.ContainsKey(key)) {
                return keyEnumFileName[key] + "." + fileExtension;
            }
            // With no mapping, a key member named UserData gives "UserData.xml".
            return Enum.GetName(typeof(K), key) + "." + fileExtension;
        }
    }
}

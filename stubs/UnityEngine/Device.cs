// Stand-in for the game engine's device and asset services (UnityEngine): the application's paths,
// levels and network, PlayerPrefs (a file under persistentDataPath), Resources (the Resources folder
// copied beside the built assemblies), the audio device (it logs what it plays), the camera and WWW.
// Scenes are not loaded: LoadLevel records the level's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escape-game");

        public static string loadedLevelName;

        private static NetworkReachability? deviceSwitch;

        // The machine's network, unless the host has set the device's switch.
        public static NetworkReachability internetReachability
        {
            get
            {
                return deviceSwitch ?? (NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { deviceSwitch = value; }
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("Application.LoadLevel: " + name);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> prefs;
        private static string file;

        private static Dictionary<string, int> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    prefs = File.Exists(path)
                        ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static int GetInt(string key)
        {
            int value;
            return Prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void Save()
        {
            IEnumerable<string> lines = Prefs.Select(pair => pair.Key + "=" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        // The asset at path, with any file extension, if it is of the given type.
        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            Object asset = new[] { ".wav", ".ogg", ".mp3" }.Contains(Path.GetExtension(file))
                ? new AudioClip()
                : new TextAsset { text = File.ReadAllText(file) };
            asset.name = Path.GetFileName(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        // Assets here are plain objects that the garbage collector frees.
        public static void UnloadAsset(Object asset)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource plays: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
    }

    public class WWW
    {
        public string error;

        // Reads the file that a file:// url names; error tells why it could not be read.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW();
            try
            {
                File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                www.error = e.Message;
            }
            return www;
        }
    }
}

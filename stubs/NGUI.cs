// Stand-in for the NGUI user-interface toolkit: widgets keep the values that scripts set (the layout
// and drawing are the renderer's), and Localization reads the game's "Localization" CSV resource.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public int width = 100;
    public int height = 100;
    public Color color = new Color(1f, 1f, 1f);
    public AnchorPoint topAnchor = new AnchorPoint();

    public void UpdateAnchors()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
    public int fontSize = 16;
}

public class UIPanel : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

public static class Localization
{
    private static string[] languages;
    private static Dictionary<string, string[]> texts;
    private static int column;

    // The active language: the first column's until set.
    public static string language
    {
        get
        {
            Texts();
            return languages[column];
        }
        set
        {
            Texts();
            int index = Array.IndexOf(languages, value);
            if (index >= 0)
            {
                column = index;
            }
        }
    }

    // The key's text in the active language, or the key itself when it has none.
    public static string Get(string key)
    {
        string[] row;
        return Texts().TryGetValue(key, out row) && column < row.Length ? row[column] : key;
    }

    private static Dictionary<string, string[]> Texts()
    {
        if (texts == null)
        {
            TextAsset asset = (TextAsset)Resources.Load("Localization", typeof(TextAsset));
            string[][] rows = asset.text.Split('\n').Select(line => line.TrimEnd('\r').Split(',')).ToArray();
            languages = rows[0].Skip(1).ToArray();
            texts = rows.Skip(1).Where(row => row[0] != "").ToDictionary(row => row[0], row => row.Skip(1).ToArray());
        }
        return texts;
    }
}

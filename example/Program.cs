using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the first scene until it loads a level, builds the UI scene, then
/// takes lines "OBJECT MEMBER [VALUE]" from standard input and shows the screen after each.
/// </summary>
public static class Program
{
    private const float FrameSeconds = 0.1f;

    public static void Main()
    {
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        Scenes.Boot();
        for (int frame = 0; frame < 100 && Application.loadedLevelName == null; frame++)
        {
            EngineHost.RunFrame(FrameSeconds);
        }
        EngineHost.Clear();
        Scenes.Ui();
        RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(Deliver(line.Trim().Split(new[] { ' ' }, 3)));
                RunFrame();
            }
        }
    }

    /// <summary>
    /// A method of one of the object's components goes through SendMessage, as the engine delivers
    /// taps and inspector-wired calls; a method of the object itself is called. Otherwise the
    /// public property or field is set, or shown when no value is given.
    /// </summary>
    private static string Deliver(string[] words)
    {
        GameObject target = words.Length > 1 ? EngineHost.Find(words[0]) : null;
        if (target == null)
        {
            return "Type OBJECT MEMBER [VALUE], OBJECT being a name that the screen shows.";
        }
        string value = words.Length > 2 ? words[2] : null;
        try
        {
            foreach (object receiver in target.GetComponents<Component>().Append<object>(target))
            {
                Type type = receiver.GetType();
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == (value == null ? 0 : 1));
                if (method != null)
                {
                    object[] args = value == null ? new object[0] : new[] { Convert(value, method.GetParameters()[0].ParameterType) };
                    if (receiver == target)
                    {
                        method.Invoke(target, args);
                    }
                    else
                    {
                        target.SendMessage(words[1], args.FirstOrDefault());
                    }
                    return "delivered";
                }
                PropertyInfo property = type.GetProperty(words[1]);
                FieldInfo field = type.GetField(words[1]);
                if (property != null || field != null)
                {
                    if (value == null)
                    {
                        return words[1] + " = " + (property != null ? property.GetValue(receiver) : field.GetValue(receiver));
                    }
                    if (property != null)
                    {
                        property.SetValue(receiver, Convert(value, property.PropertyType));
                    }
                    else
                    {
                        field.SetValue(receiver, Convert(value, field.FieldType));
                    }
                    return "set";
                }
            }
            return words[0] + " has no member " + words[1] + (value == null ? "" : " that takes a value");
        }
        catch (Exception e)
        {
            return "Cannot deliver: " + (e.InnerException ?? e).Message;
        }
    }

    private static object Convert(string value, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, value);
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject named = EngineHost.Find(value);
            if (named == null)
            {
                throw new ArgumentException("no object " + value);
            }
            return type == typeof(GameObject) ? (object)named : named.GetComponent(type);
        }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs a frame, then prints each active object that holds widgets, an anchor or a collider.
    /// </summary>
    private static void RunFrame()
    {
        EngineHost.RunFrame(FrameSeconds);
        Console.WriteLine("--- screen ---");
        foreach (GameObject shown in EngineHost.Objects.Where(o => o.activeInHierarchy))
        {
            string[] parts = shown.GetComponents<Component>().Select(Describe).Where(d => d != null).ToArray();
            Transform parent = shown.transform.parent;
            if (parts.Length > 0)
            {
                Console.WriteLine("{0}{1} at {2} scale {3}: {4}", parent == null || parent.parent == null ? "" : parent.gameObject.name + "/",
                    shown.name, shown.transform.localPosition, shown.transform.localScale, string.Join("; ", parts));
            }
        }
    }

    private static string Describe(Component component)
    {
        UIWidget widget = component as UIWidget;
        string look = widget == null ? null : widget.width + "x" + widget.height
            + (widget.color.Equals(new Color(1f, 1f, 1f)) ? "" : " " + widget.color)
            + (widget.topAnchor.absolute == 0 ? "" : " top anchor " + widget.topAnchor.absolute)
            + (widget.enabled ? "" : " (hidden)");
        if (component is UILabel label)
        {
            return string.Format("label \"{0}\" font {1} {2}", label.text, label.fontSize, look);
        }
        if (component is UISprite sprite)
        {
            return string.Format("sprite {0} {1}", sprite.spriteName, look);
        }
        if (component is UIAnchor anchor)
        {
            return "anchor offset " + anchor.pixelOffset;
        }
        if (component is UIButton button)
        {
            return "button normal sprite " + button.normalSprite;
        }
        return component is BoxCollider collider ? "collider " + collider.size : null;
    }
}

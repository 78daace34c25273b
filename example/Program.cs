using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using EscapeEngine;
using SettingsSystem;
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
    /// taps and inspector-wired calls; a method of the object itself, or one that takes several
    /// words of VALUE, is called. Otherwise the
    /// public property or field is set, or shown when no value is given. Application (whose
    /// internetReachability is the device's network switch) and UserSettings name the static
    /// classes; a generic method takes its type argument as the first word of VALUE.
    /// </summary>
    private static string Deliver(string[] words)
    {
        GameObject target = words.Length > 1 ? EngineHost.Find(words[0]) : null;
        Type facade = new[] { typeof(Application), typeof(UserSettings) }.FirstOrDefault(t => t.Name == words[0]);
        if (words.Length < 2 || (target == null && facade == null))
        {
            return "Type OBJECT MEMBER [VALUE], OBJECT being a name that the screen shows, Application or UserSettings.";
        }
        object[] receivers = target == null ? new object[] { null } : target.GetComponents<Component>().Append<object>(target).ToArray();
        string value = words.Length > 2 ? words[2] : null;
        try
        {
            foreach (object receiver in receivers)
            {
                Type type = receiver == null ? facade : receiver.GetType();
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == words[1]).OrderByDescending(m => m.GetParameters().Length))
                {
                    MethodInfo method = candidate;
                    bool split = method.IsGenericMethodDefinition || method.GetParameters().Length > 1;
                    string[] values = value == null ? new string[0] : split ? value.Split(' ') : new[] { value };
                    if (method.IsGenericMethodDefinition && values.Length > 0)
                    {
                        Type argument = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == values[0]);
                        if (argument == null)
                        {
                            return "The game has no type " + values[0];
                        }
                        method = method.MakeGenericMethod(argument);
                        values = values.Skip(1).ToArray();
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.IsGenericMethodDefinition || parameters.Length != values.Length)
                    {
                        continue;
                    }
                    object[] args = values.Select((text, i) => Convert(text, parameters[i].ParameterType)).ToArray();
                    if (receiver is Component && args.Length < 2)
                    {
                        target.SendMessage(words[1], args.FirstOrDefault());
                        return "delivered";
                    }
                    object result = method.Invoke(receiver, args);
                    return method.ReturnType == typeof(void) ? "delivered" : words[1] + " = " + result;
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
            return words[0] + " has no member " + words[1] + (value == null ? "" : " that takes this value");
        }
        catch (Exception e)
        {
            return "Cannot deliver: " + (e.InnerException ?? e).Message;
        }
    }

    /// <summary>
    /// Text as the parameter's type: an enum member, an object's name for a GameObject or one of
    /// its components, XML for another class, or a number, bool or text.
    /// </summary>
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
        if (type.IsClass && type != typeof(string))
        {
            return new XmlSerializer(type).Deserialize(new StringReader(value));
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

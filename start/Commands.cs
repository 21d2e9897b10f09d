using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the start, one a line, run on the built scene:
///   click &lt;object name or path, or a label's text&gt;   the pointer-click handlers (Button.onClick...)
///       of that object, or of its nearest parent that has some
///   call &lt;Component&gt;.&lt;Method&gt; [args]   that public method on the first active component of that type
///   type &lt;object&gt; &lt;text&gt;, slide &lt;object&gt; &lt;value&gt;, toggle &lt;object&gt; on|off
///   key &lt;KeyCode&gt;   held for one frame;   wait &lt;seconds&gt;
///   screen   the active panels, buttons, sliders and texts
/// Each command but wait and screen then runs Settle seconds of frames, so tweens and coroutines
/// settle (not when it fails: no such object, arguments that do not fit). Objects are found among active objects, by name or by "A/B/C" path, the first in
/// hierarchy order.
/// </summary>
public static class Commands
{
    public const float Settle = 1f;

    static int logMark;

    /// <summary>
    /// Runs one command line. Returns what the program logged while it ran (Host.Log lines since
    /// the previous command), then the command's own output (screen, a call's result, an error).
    /// </summary>
    public static string Execute(string line)
    {
        string output = Run(line);
        StringBuilder sb = new StringBuilder();
        foreach (string logged in TakeLog())
        {
            sb.AppendLine(logged);
        }
        sb.Append(output);
        return sb.ToString().TrimEnd('\n', '\r');
    }

    /// <summary>
    /// Runs one command line and returns only its own output (the log lines are already printed
    /// by the engine stand-in as they happen).
    /// </summary>
    public static string Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return "";
        }
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            switch (verb)
            {
                case "click":
                    return Settled(Click(rest));
                case "call":
                    return Settled(Call(rest));
                case "type":
                    return Settled(WithObject<InputField>(rest, (field, text) => field.text = text));
                case "slide":
                    return Settled(WithObject<Slider>(rest, (slider, value) => slider.value = Number(value)));
                case "toggle":
                    return Settled(WithObject<Toggle>(rest, (toggle, value) => toggle.isOn = value == "on"));
                case "key":
                    if (!Enum.TryParse(rest, true, out KeyCode key))
                    {
                        throw new CommandException("no KeyCode " + rest);
                    }
                    Host.PressKey(key);
                    return Settled("");
                case "wait":
                    Host.Run(Number(rest));
                    return "";
                case "screen":
                    return Screen();
                default:
                    throw new CommandException("unknown command: " + verb + " (click, call, type, slide, toggle, key, wait, screen)");
            }
        }
        catch (CommandException e)
        {
            return e.Message;
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            // As Unity logs an exception thrown by a handler and goes on.
            Debug.LogException(e.InnerException);
            return "";
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return "";
        }
    }

    /// <summary>
    /// Log lines since the previous command (or since the scene was built).
    /// </summary>
    public static List<string> TakeLog()
    {
        if (logMark > Host.Log.Count)
        {
            logMark = 0;
        }
        List<string> lines = Host.Log.GetRange(logMark, Host.Log.Count - logMark);
        logMark = Host.Log.Count;
        return lines;
    }

    internal static void MarkLog()
    {
        logMark = 0;
    }

    static float Number(string text)
    {
        if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            throw new CommandException("not a number: " + text);
        }
        return value;
    }

    static string Settled(string output)
    {
        Host.Run(Settle);
        return output;
    }

    // ---- click ----

    static string Click(string name)
    {
        GameObject go = Find(name) ?? FindText(name);
        if (go == null)
        {
            throw new CommandException("no active object " + name);
        }
        // As Unity's event system does, the click goes to the nearest object (itself or a parent)
        // that handles pointer clicks, and to every handler on it.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            IPointerClickHandler[] handlers = t.GetComponentsInChildren<IPointerClickHandler>(true)
                .Where(h => ((Component)h).gameObject == t.gameObject).ToArray();
            if (handlers.Length > 0)
            {
                PointerEventData data = new PointerEventData();
                foreach (IPointerClickHandler handler in handlers)
                {
                    handler.OnPointerClick(data);
                }
                return "";
            }
        }
        throw new CommandException("nothing to click on " + name);
    }

    // ---- type, slide, toggle ----

    /// <summary>
    /// The object's name may hold spaces ("TalentItem (7)"): the longest leading words that name
    /// an active object with a T are taken as the name, the rest as the value.
    /// </summary>
    static string WithObject<T>(string rest, Action<T, string> apply) where T : Component
    {
        string[] words = rest.Split(' ');
        for (int n = words.Length - 1; n >= 1; n--)
        {
            GameObject go = Find(string.Join(" ", words, 0, n));
            T c = go != null ? go.GetComponent<T>() : null;
            if (c != null)
            {
                apply(c, string.Join(" ", words, n, words.Length - n));
                return "";
            }
        }
        throw new CommandException("no active " + typeof(T).Name + " in: " + rest);
    }

    // ---- call ----

    static string Call(string rest)
    {
        int space = rest.IndexOf(' ');
        string target = space < 0 ? rest : rest.Substring(0, space);
        string argText = space < 0 ? "" : rest.Substring(space + 1).Trim();
        int dot = target.LastIndexOf('.');
        if (dot < 0)
        {
            throw new CommandException("call <Component>.<Method> [args]");
        }
        Type type = FindType(target.Substring(0, dot));
        string methodName = target.Substring(dot + 1);
        if (type == null)
        {
            throw new CommandException("no type " + target.Substring(0, dot));
        }
        string[] words = argText.Length == 0 ? new string[0] : argText.Split(' ');
        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == methodName && !m.IsGenericMethodDefinition).ToArray();
        if (methods.Length == 0)
        {
            throw new CommandException("no public method " + type.Name + "." + methodName);
        }
        foreach (MethodInfo method in methods.OrderBy(m => Math.Abs(m.GetParameters().Length - words.Length)))
        {
            object[] args = ParseArgs(method.GetParameters(), words);
            if (args == null)
            {
                continue;
            }
            object instance = null;
            if (!method.IsStatic)
            {
                instance = Instance(type);
                if (instance == null)
                {
                    throw new CommandException("no active " + type.Name);
                }
            }
            object result = method.Invoke(instance, args);
            return method.ReturnType == typeof(void) ? "" : "= " + Show(result);
        }
        throw new CommandException("cannot pass \"" + argText + "\" to " + type.Name + "." + methodName);
    }

    static Type FindType(string name)
    {
        Assembly[] assemblies = { typeof(GameManager).Assembly, typeof(GameObject).Assembly };
        foreach (Assembly assembly in assemblies)
        {
            foreach (Type t in assembly.GetTypes())
            {
                if ((t.FullName == name || t.Name == name) && !t.IsGenericTypeDefinition)
                {
                    return t;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The first active, enabled component of that type in hierarchy order; for a plain class, the
    /// singleton its own static property or field holds (UIManager.ins).
    /// </summary>
    static object Instance(Type type)
    {
        if (typeof(Component).IsAssignableFrom(type))
        {
            foreach (GameObject go in ActiveObjects())
            {
                Component c = go.GetComponent(type);
                if (c != null && (!(c is Behaviour b) || b.enabled))
                {
                    return c;
                }
            }
            return null;
        }
        foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
        {
            if (p.PropertyType == type)
            {
                return p.GetValue(null);
            }
        }
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (f.FieldType == type)
            {
                return f.GetValue(null);
            }
        }
        return null;
    }

    /// <summary>
    /// Arguments from words by the parameters' types; the last string parameter takes the rest of
    /// the line; omitted optional parameters take their defaults. Null when they do not fit.
    /// </summary>
    static object[] ParseArgs(ParameterInfo[] ps, string[] words)
    {
        object[] args = new object[ps.Length];
        int w = 0;
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            if (ps[i].IsDefined(typeof(ParamArrayAttribute), false))
            {
                args[i] = words.Skip(w).Select(ParseLoose).ToArray();
                w = words.Length;
                continue;
            }
            if (w >= words.Length)
            {
                if (typeof(BaseEventData).IsAssignableFrom(t))
                {
                    args[i] = Activator.CreateInstance(t);
                    continue;
                }
                if (!ps[i].HasDefaultValue)
                {
                    return null;
                }
                args[i] = ps[i].DefaultValue;
                continue;
            }
            string word = t == typeof(string) && i == ps.Length - 1 ? string.Join(" ", words, w, words.Length - w) : words[w];
            w += t == typeof(string) && i == ps.Length - 1 ? words.Length - w : 1;
            if (!TryParse(word, t, out args[i]))
            {
                return null;
            }
        }
        return w == words.Length ? args : null;
    }

    static bool TryParse(string word, Type t, out object value)
    {
        value = null;
        CultureInfo inv = CultureInfo.InvariantCulture;
        try
        {
            if (word == "null" && !t.IsValueType)
            {
                return true;
            }
            if (t == typeof(string))
            {
                value = word;
            }
            else if (t.IsEnum)
            {
                value = Enum.Parse(t, word, true);
            }
            else if (t == typeof(bool))
            {
                value = bool.Parse(word);
            }
            else if (t.IsPrimitive || t == typeof(decimal))
            {
                value = Convert.ChangeType(decimal.Parse(word, NumberStyles.Float, inv), t, inv);
            }
            else if (t == typeof(Sprite))
            {
                value = Resources.Load<Sprite>(word);
            }
            else if (t == typeof(GameObject))
            {
                value = Find(word);
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = Find(word);
                value = go != null ? go.GetComponent(t) : null;
            }
            else if (typeof(BaseEventData).IsAssignableFrom(t))
            {
                value = Activator.CreateInstance(t);
            }
            else
            {
                // A table row by its ID (ADEventPanel.SetInfo 1 gives Table<adEventData>.Find(1)).
                Type table = typeof(GameManager).Assembly.GetType("Table`1");
                MethodInfo find = table?.MakeGenericType(t).GetMethod("Find");
                if (find == null)
                {
                    return false;
                }
                value = find.Invoke(null, new object[] { int.Parse(word, inv) });
            }
            return value != null;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            return false;
        }
    }

    static object ParseLoose(string word)
    {
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
        {
            return i;
        }
        if (bool.TryParse(word, out bool b))
        {
            return b;
        }
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        return word;
    }

    static string Show(object value)
    {
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    // ---- screen ----

    /// <summary>
    /// The active panels (under Canvas/Panel), the active buttons by name, the active sliders' values
    /// and every active Text with some text, by path.
    /// </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        GameObject panelRoot = GameObject.Find("Canvas/Panel");
        List<string> panels = new List<string>();
        if (panelRoot != null)
        {
            for (int i = 0; i < panelRoot.transform.childCount; i++)
            {
                Transform child = panelRoot.transform.GetChild(i);
                BasePanel panel = child.GetComponent<BasePanel>();
                if (panel != null && child.gameObject.activeInHierarchy)
                {
                    panels.Add(panel.GetType().Name);
                }
            }
        }
        sb.AppendLine("panels: " + (panels.Count == 0 ? "(none)" : string.Join(", ", panels)));
        List<string> buttons = new List<string>();
        foreach (GameObject go in ActiveObjects())
        {
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled && button.interactable)
            {
                buttons.Add(go.name);
            }
        }
        sb.AppendLine("buttons: " + string.Join(", ", buttons));
        foreach (GameObject go in ActiveObjects())
        {
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                sb.AppendLine(Path(go) + " = " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
        foreach (GameObject go in ActiveObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                sb.AppendLine(Path(go) + ": " + text.text.Replace("\n", "\\n"));
            }
        }
        return sb.ToString();
    }

    // ---- finding objects ----

    /// <summary>
    /// Active objects in hierarchy order: each root, then its children depth first.
    /// </summary>
    public static IEnumerable<GameObject> ActiveObjects()
    {
        foreach (GameObject root in Host.Roots.ToArray())
        {
            foreach (GameObject go in Below(root))
            {
                yield return go;
            }
        }
    }

    static IEnumerable<GameObject> Below(GameObject go)
    {
        if (go == null || !go.activeSelf)
        {
            yield break;
        }
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            foreach (GameObject child in Below(go.transform.GetChild(i).gameObject))
            {
                yield return child;
            }
        }
    }

    /// <summary>
    /// The first active object named so, or at the end of that "A/B/C" path (A anywhere, B and C
    /// its active children; "/A/B" starts at a root).
    /// </summary>
    public static GameObject Find(string nameOrPath)
    {
        bool rooted = nameOrPath.StartsWith("/");
        string[] parts = nameOrPath.Trim('/').Split('/');
        foreach (GameObject go in ActiveObjects())
        {
            if (go.name != parts[0] || rooted && go.transform.parent != null)
            {
                continue;
            }
            GameObject found = Descend(go, parts, 1);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first active Text showing exactly that text (a label: "click 白菜" clicks that good).
    /// </summary>
    static GameObject FindText(string shown)
    {
        foreach (GameObject go in ActiveObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.text == shown)
            {
                return go;
            }
        }
        return null;
    }

    static GameObject Descend(GameObject go, string[] parts, int i)
    {
        if (i == parts.Length)
        {
            return go;
        }
        for (int c = 0; c < go.transform.childCount; c++)
        {
            GameObject child = go.transform.GetChild(c).gameObject;
            if (child.activeSelf && child.name == parts[i])
            {
                GameObject found = Descend(child, parts, i + 1);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    public static string Path(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }
}

/// <summary>
/// A command that cannot run as typed (no such object or method, arguments that do not fit).
/// </summary>
public class CommandException : Exception
{
    public CommandException(string message) : base(message)
    {
    }
}

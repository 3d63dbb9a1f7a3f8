// The start: a console program doing the Unity player's part. It names what each scene holds (there are
// no scene files), loads the Boot scene, runs frames, and reads commands, one a line, that do what a
// person's touches would: show, call, click, type, key, wait, press, hold, axis, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GamePlayer
{
    // Build index -> scene name and the prefabs (under Resources/Scenes) that scene holds as roots.
    static readonly Dictionary<int, (string name, string[] roots)> scenes = new Dictionary<int, (string, string[])>
    {
        [SceneIndex.BootScene] = ("Boot", new[] { "GlobalGUI", "BootGameManager" }),
        [SceneIndex.EmptyScene] = ("Empty", new string[0]),
        [SceneIndex.MainScene] = ("Main", new[] { "UI2DManager" }),
        [SceneIndex.Battle] = ("Battle", new[] { "Main Camera", "InGameManager", "InGameGUI" }),
    };

    static readonly HashSet<string> messages = new HashSet<string> { "OnEnable", "OnDisable", "OnDestroy", "OnSpawned", "OnDespawned", "OnApplicationPause", "OnApplicationFocus", "OnApplicationQuit", "OnValidate", "OnDrawGizmos",
        "Setup", "Refresh", "WalkIn", "WalkOut", "WalkedIn", "WalkedOut", "SwitchingView", "ResetView" };

    readonly TextWriter output;
    public bool Quit => Application.hasQuit;

    public GamePlayer(TextWriter output)
    {
        this.output = output;
    }

    public static void RegisterScenes()
    {
        foreach (var scene in scenes)
        {
            SceneManager.names[scene.Key] = scene.Value.name;
            string[] roots = scene.Value.roots;
            string folder = scene.Value.name;
            SceneManager.builders[scene.Key] = () =>
            {
                foreach (string root in roots)
                {
                    GameObject prefab = Resources.Load<GameObject>("Scenes/" + folder + "/" + root);
                    if (prefab == null) Debug.LogError("Scene " + folder + " has no root prefab " + root);
                    else Object.Instantiate(prefab).name = prefab.name;
                }
            };
        }
    }

    /// <summary>Creates the Boot scene and runs its first frame.</summary>
    public void Boot()
    {
        RegisterScenes();
        SceneManager.Load(SceneIndex.BootScene);
        EngineLoop.Frame();
    }

    /// <summary>Runs one command line.</summary>
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg1 = words.Length > 1 ? words[1] : null, rest = words.Length > 1 ? line.Trim().Substring(line.Trim().IndexOf(' ') + 1).Trim() : null;
        switch (words[0])
        {
            case "show": Show(); break;
            case "call": Call(arg1, words.Length > 2 ? words[2] : null); EngineLoop.Frame(); break;
            case "click": Click(arg1, words.Length > 2 ? int.Parse(words[2]) : 0); EngineLoop.Frame(); break;
            case "type": Type(arg1, words.Length > 2 ? words[2] : ""); EngineLoop.Frame(); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg1)); EngineLoop.Frame(); EngineLoop.Frame(); break;
            case "wait": EngineLoop.Run(Number(arg1)); break;
            case "press": CF2Input.Press(arg1); EngineLoop.Frame(); EngineLoop.Frame(); break;
            case "hold": CF2Input.Hold(arg1, Number(words[2])); EngineLoop.Run(Number(words[2])); break;
            case "axis": CF2Input.SetAxis(arg1, Number(words[2])); EngineLoop.Frame(); break;
            case "quit": Application.Quit(); break;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // The open view, the battle's overlay, then the dialogs above them in the order they opened.
    static List<MonoBehaviour> Screens()
    {
        var list = new List<MonoBehaviour>();
        list.AddRange(Object.FindObjectsOfType<View>());
        list.AddRange(Object.FindObjectsOfType<InGameGUI>());
        list.AddRange(Object.FindObjectsOfType<BaseDialog>().OrderBy(d => d.transform.GetSiblingIndex()));
        return list;
    }

    // What a screen offers its buttons: the public void methods, taking at most one plain value, of the
    // screen and of the game's components under it (named Type.Method).
    static IEnumerable<(MonoBehaviour owner, MethodInfo method, string name)> Handlers(MonoBehaviour screen)
    {
        var seen = new HashSet<string>();
        foreach (MonoBehaviour c in screen.GetComponentsInChildren<MonoBehaviour>())
        {
            if (c != screen && (c is View || c is BaseDialog || c.GetType().Assembly != typeof(View).Assembly)) continue;
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                string name = c == screen ? m.Name : c.GetType().Name + "." + m.Name;
                if (IsHandler(m) && seen.Add(name)) yield return (c, m, name);
            }
        }
    }

    static bool IsHandler(MethodInfo m) =>
        m.ReturnType == typeof(void) && !m.IsSpecialName && m.DeclaringType.Assembly == typeof(View).Assembly && !messages.Contains(m.Name)
        && m.GetParameters().Length <= 1 && m.GetParameters().All(p => p.ParameterType.IsPrimitive || p.ParameterType.IsEnum || p.ParameterType == typeof(string));

    static string PathIn(Transform t, Transform root)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p != root; p = p.parent) path = p.name + "/" + path;
        return path;
    }

    void Show()
    {
        List<MonoBehaviour> screens = Screens();
        output.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        if (screens.Count == 0) output.WriteLine("(no view open)");
        foreach (MonoBehaviour screen in screens)
        {
            output.WriteLine((screen is View ? "View " : screen is BaseDialog ? "Dialog " : "Hud ") + screen.GetType().Name);
            foreach (Text text in screen.GetComponentsInChildren<Text>())
                output.WriteLine("  Text " + PathIn(text.transform, screen.transform) + ": " + text.text);
            foreach (InputField input in screen.GetComponentsInChildren<InputField>())
                output.WriteLine("  InputField " + PathIn(input.transform, screen.transform) + ": " + input.text);
            foreach (Image image in screen.GetComponentsInChildren<Image>().Where(i => i.sprite != null || i.fillAmount < 1))
                output.WriteLine("  Image " + PathIn(image.transform, screen.transform) + ":" + (image.sprite != null ? " " + image.sprite.name : "")
                    + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (image.material != null ? " (" + image.material.name + ")" : ""));
            foreach (Button button in screen.GetComponentsInChildren<Button>())
                output.WriteLine("  Button " + PathIn(button.transform, screen.transform) + (button.interactable ? "" : " (not interactable)"));
            output.WriteLine("  Handlers: " + string.Join(" ", Handlers(screen).Select(h => h.name + (h.method.GetParameters().Length == 1 ? "(" + h.method.GetParameters()[0].ParameterType.Name + ")" : ""))));
        }
    }

    void Call(string handler, string arg)
    {
        List<MonoBehaviour> screens = Screens();
        (MonoBehaviour owner, MethodInfo method, string name) found = default;
        // The top dialog first, else the open view, else the battle's overlay.
        var order = screens.Where(x => !(x is BaseDialog)).ToList();
        if (screens.Count > 0 && screens[screens.Count - 1] is BaseDialog) order.Insert(0, screens[screens.Count - 1]);
        foreach (MonoBehaviour screen in order)
        {
            found = Handlers(screen).FirstOrDefault(h => h.name == handler);
            if (found.method != null) break;
        }
        MonoBehaviour target = found.owner;
        MethodInfo method = found.method;
        if (method == null)
        {
            output.WriteLine("no handler " + handler);
            return;
        }
        object[] args = null;
        ParameterInfo[] ps = method.GetParameters();
        if (ps.Length == 1)
        {
            Type t = ps[0].ParameterType;
            args = new[] { t.IsEnum ? Enum.Parse(t, arg, true) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture) };
        }
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            if (EngineLoop.RethrowExceptions) throw e.InnerException;
        }
    }

    // The INDEX-th (from 0) active button whose object is NAME, or whose path ends with NAME.
    void Click(string name, int index)
    {
        List<MonoBehaviour> screens = Screens();
        var buttons = new List<Button>();
        for (int i = screens.Count - 1; i >= 0; i--) buttons.AddRange(screens[i].GetComponentsInChildren<Button>());
        buttons.AddRange(Object.FindObjectsOfType<Button>());
        Button button = buttons.Distinct().Where(b => b.interactable && ("/" + PathIn(b.transform, null)).EndsWith("/" + name)).ElementAtOrDefault(index);
        if (button == null) output.WriteLine("no active button " + name);
        else button.onClick.Invoke();
    }

    void Type(string name, string text)
    {
        InputField field = Object.FindObjectsOfType<InputField>().FirstOrDefault(f => ("/" + PathIn(f.transform, null)).EndsWith("/" + name));
        if (field == null) output.WriteLine("no input field " + name);
        else field.text = text;
    }
}

public static class Program
{
    public static void Main()
    {
        var player = new GamePlayer(Console.Out);
        player.Boot();
        string line;
        while (!player.Quit && (line = Console.ReadLine()) != null)
        {
            player.Execute(line);
        }
    }
}

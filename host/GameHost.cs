// The host: does Unity's part. It holds the scene list (Scenes.cs), starts the time and ad-config
// server stand-in, points the game's URLs at it, loads scene 0 and runs the commands of shared/PLAN.md.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    static string serverUrl;

    /// <summary>Starts the game afresh: a new world, scene 0 loaded; prefsFolder (if given) holds the save.</summary>
    public static void Start(string prefsFolder = null)
    {
        if (prefsFolder != null) PlayerPrefs.Folder = prefsFolder;
        EngineLoop.Reset();
        StaticState.Reset();
        if (serverUrl == null)
        {
            int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "0", CultureInfo.InvariantCulture);
            serverUrl = GameServer.Start(port).TrimEnd('/') + "/";
        }
        DataObject.NETURL = serverUrl + "time.php";
        DataObject.ABTESTCoerceAD = serverUrl + "adsConfig.php";
        SceneManager.BuildScenes.Clear();
        SceneManager.BuildScenes.Add(Scenes.Splash);
        SceneManager.BuildScenes.Add(Scenes.Boot);
        SceneManager.BuildScenes.Add(Scenes.Game);
        Prefabs.Register();
        SceneManager.LoadScene(0);
        EngineLoop.Step();
    }

    /// <summary>Runs one host command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "tap":
                Tap(words[1], words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : null);
                return "";
            case "wait":
                EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "screen":
                return Screen();
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    /// <summary>The scene's first component of that type, active ones first.</summary>
    public static Component Find(string typeName)
    {
        Type type = typeof(SdkCtrl).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine.UI." + typeName);
        if (type == null) return null;
        Component inactive = null;
        foreach (GameObject go in AllObjects())
        {
            Component c = go.GetComponent(type);
            if (c == null) continue;
            if (go.activeInHierarchy) return c;
            if (inactive == null) inactive = c;
        }
        return inactive;
    }

    static GameObject[] AllObjects()
    {
        return new System.Collections.Generic.List<GameObject>(EngineLoop.SceneObjects()).ToArray();
    }

    /// <summary>Calls a public method on the scene's component, as a button's OnClick does.</summary>
    public static void Tap(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        if (c == null)
        {
            Console.WriteLine("tap: no " + target.Substring(0, dot) + " in the scene");
            return;
        }
        string methodName = target.Substring(dot + 1);
        foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (m.Name != methodName || ps.Length != (arg == null ? 0 : 1)) continue;
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
            try { m.Invoke(c, args); }
            catch (Exception e) { EngineLoop.Report(e); }
            return;
        }
        Console.WriteLine("tap: no method " + target);
    }

    /// <summary>The renderer's view: the active objects and the text of each active Text.</summary>
    static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in AllObjects())
        {
            if (!go.activeInHierarchy || go.transform.parent != null) continue;
            Print(sb, go.transform, 0);
        }
        return sb.ToString();
    }

    static void Print(StringBuilder sb, Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(t.name);
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.Append(": ").Append(text.text.Replace("\n", " "));
        sb.Append('\n');
        foreach (Transform child in t) Print(sb, child, depth + 1);
    }
}

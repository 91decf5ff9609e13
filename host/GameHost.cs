// The host: does Unity's part. It holds the scene list (Scenes.cs), starts the time and ad-config
// server stand-in, points the game's URLs at it, loads scene 0 and runs the commands that README.md lists.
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
    static GameObject pressed;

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
            case "touch":
                Touch(words[1], words[2], words.Length > 3 ? words[3] : null);
                return "";
            case "mouse":
                Vector3 at = words.Length > 3 ? new Vector3(Number(words[2]), Number(words[3]), 0f) : Input.mousePosition;
                Input.SetMouse(at, words[1] == "move" ? Input.GetMouseButton(0) : words[1] == "down");
                return "";
            case "event":
                // An animation event: the clip calls that method on the object's scripts.
                GameObject target = Named(words[1]);
                if (target != null) EngineLoop.Message(target, words[2], null);
                return "";
            case "click":
                Click(words[1], words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 0);
                return "";
            case "pointer":
                Pointer(words[1], words[2], new Vector2(Number(words[3]), Number(words[4])));
                return "";
            case "app":
                // The phone sends the game to the background (pause) or brings it back (resume).
                foreach (GameObject go in AllObjects())
                    if (go.activeInHierarchy) EngineLoop.Message(go, "OnApplicationPause", words[1] == "pause");
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static GameObject Named(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no active object " + name);
        return found;
    }

    /// <summary>The physics engine's part: OnTriggerEnter and OnCollisionEnter to both objects.</summary>
    static void Touch(string name, string otherName, string tag)
    {
        GameObject a = Named(name), b = Named(otherName);
        if (a == null || b == null) return;
        if (tag != null) b.tag = tag;
        Collider colliderA = a.GetComponent<Collider>() ?? a.AddComponent<BoxCollider>();
        Collider colliderB = b.GetComponent<Collider>() ?? b.AddComponent<BoxCollider>();
        // A disabled collider touches nothing.
        if (!colliderA.enabled || !colliderB.enabled) return;
        foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } })
        {
            EngineLoop.Message(pair[0], "OnTriggerEnter", pair[1] == a ? colliderA : colliderB);
            if (!pair[0].activeInHierarchy || !pair[1].activeInHierarchy) continue;
            EngineLoop.Message(pair[0], "OnCollisionEnter", new Collision(pair[1]));
        }
    }

    /// <summary>A click on a button the game made at run time: the n-th active button of that name.</summary>
    static void Click(string name, int index)
    {
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            Button button = go.GetComponent<Button>();
            if (!go.activeInHierarchy || go.name != name || button == null || index-- > 0) continue;
            // The input module presses only an enabled, interactable button.
            if (!button.enabled || !button.interactable)
            {
                Console.WriteLine("button " + name + " is off");
                return;
            }
            // The input module selects what it presses before the click.
            UnityEngine.EventSystems.EventSystem.current?.SetSelectedGameObject(go);
            try { button.onClick.Invoke(); }
            catch (Exception e) { EngineLoop.Report(e); }
            return;
        }
        Console.WriteLine("no active button " + name);
    }

    /// <summary>Of the active objects of that name, the one whose rectangle holds the point (else the first).</summary>
    static GameObject UnderPoint(string name, Vector2 position)
    {
        GameObject first = null;
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            if (!go.activeInHierarchy || go.name != name) continue;
            if (RectTransformUtility.RectangleContainsScreenPoint((RectTransform)go.transform, position, null)) return go;
            if (first == null) first = go;
        }
        return first;
    }

    /// <summary>The EventSystem's part: a pointer or drag event (down, up, begin, end) to the object's handlers.</summary>
    static void Pointer(string kind, string name, Vector2 position)
    {
        // As the EventSystem: a press goes to the object of that name under the point; its release and
        // its drag's end go to the object that was pressed.
        GameObject go = (kind == "up" || kind == "end") && pressed != null && pressed.activeInHierarchy && pressed.name == name ? pressed : UnderPoint(name, position);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        if (kind == "down" || kind == "begin") pressed = go;
        UnityEngine.EventSystems.PointerEventData data = new UnityEngine.EventSystems.PointerEventData(null) { position = position };
        foreach (Component c in go.GetComponents<Component>())
        {
            try
            {
                if (kind == "down" && c is UnityEngine.EventSystems.IPointerDownHandler down) down.OnPointerDown(data);
                if (kind == "up" && c is UnityEngine.EventSystems.IPointerUpHandler up) up.OnPointerUp(data);
                if (kind == "begin" && c is UnityEngine.EventSystems.IBeginDragHandler begin) begin.OnBeginDrag(data);
                if (kind == "end" && c is UnityEngine.EventSystems.IEndDragHandler end) end.OnEndDrag(data);
            }
            catch (Exception e) { EngineLoop.Report(e); }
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
        // Like a finger, a tap reaches only what is on screen.
        if (c == null || !c.gameObject.activeInHierarchy)
        {
            Console.WriteLine("tap: no active " + target.Substring(0, dot) + " in the scene");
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

    /// <summary>The renderer's view: the active objects, the text of each active Text and the sprite of each Image.</summary>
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
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']');
        sb.Append('\n');
        foreach (Transform child in t) Print(sb, child, depth + 1);
    }
}

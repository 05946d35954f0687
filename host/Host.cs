// Stand-in for the Unity player: loads a scene, runs the frames and delivers the player's typed
// clicks, drags and hovers to the scripts. The scenes themselves are built in Scenes.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The fixed step of one frame, in seconds.</summary>
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "1");
        Console.WriteLine("Scene " + Engine.Scene + ". Commands: click PATH, drag PATH X Y, hover PATH, wait SECONDS, show [PATH], quit");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>Clears the engine, loads the scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame(Step);
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Run(string line)
    {
        var words = line.Trim().Split(' ');
        var rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "hover": Hover(rest); break;
                case "drag":
                    Drag(string.Join(" ", words.Skip(1).SkipLast(2)), Number(words[^2]), Number(words[^1]));
                    break;
                case "wait": Wait(Number(rest)); break;
                case "show": Console.Write(Show(rest)); break;
                case "quit": return false;
                case "": break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
        }
        return true;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no object " + path);

    /// <summary>The topmost thing drawn at an object: its last descendant, as children draw over parents.</summary>
    static GameObject Top(GameObject go)
    {
        var t = go.transform;
        while (t.childCount > 0) t = t.GetChild(t.childCount - 1);
        return t.gameObject;
    }

    static List<GameObject> WithParents(GameObject go)
    {
        var list = new List<GameObject>();
        for (var t = go ? go.transform : null; t != null; t = t.parent) list.Add(t.gameObject);
        return list;
    }

    static void Send<T>(IEnumerable<GameObject> objects, Action<T> call)
    {
        foreach (var handler in objects.ToList().SelectMany(o => o.GetComponents<T>()))
            Engine.Guard(() => call(handler), handler.GetType().Name);
    }

    static PointerEventData Pointer() => new PointerEventData(EventSystem.current) { position = Input.mousePosition };

    /// <summary>Moves the pointer onto the object: exit events to what it leaves, enter events to what it reaches.</summary>
    static GameObject PointAt(string path)
    {
        var go = Find(path);
        var before = WithParents(EventSystem.current.pointerObject);
        var after = WithParents(Top(go));
        EventSystem.current.pointerObject = Top(go);
        Input.mousePosition = go.transform.position;
        Send<IPointerExitHandler>(before.Except(after), h => h.OnPointerExit(Pointer()));
        Send<IPointerEnterHandler>(after.Except(before), h => h.OnPointerEnter(Pointer()));
        return Top(go);
    }

    static void Press()
    {
        Input.SetMouse(true, true);
        Frame();
        Input.SetMouse(false, false);
    }

    /// <summary>One frame, and one more when it loaded a scene, so that the new scene has started.</summary>
    static void Frame()
    {
        int loads = Engine.SceneLoads;
        Engine.Frame(Step);
        if (Engine.SceneLoads != loads) Engine.Frame(Step);
    }

    public static void Hover(string path)
    {
        PointAt(path);
        Frame();
    }

    /// <summary>Presses the mouse on the object for one frame, then clicks the nearest interactable Button at or above it.</summary>
    public static void Click(string path)
    {
        var top = PointAt(path);
        Press();
        var button = WithParents(top).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b);
        if (button && button.interactable) button.onClick.Invoke();
        Frame();
    }

    /// <summary>Presses on the object for one frame, then drags it to X Y and lets go.</summary>
    public static void Drag(string path, float x, float y)
    {
        var top = PointAt(path);
        Press();
        var target = WithParents(top).FirstOrDefault(o => o.GetComponent<IDragHandler>() != null);
        if (target)
        {
            var data = Pointer();
            Send<IBeginDragHandler>(new[] { target }, h => h.OnBeginDrag(data));
            Input.mousePosition = new Vector3(x, y, 0);
            data.position = Input.mousePosition;
            Send<IDragHandler>(new[] { target }, h => h.OnDrag(data));
            Send<IEndDragHandler>(new[] { target }, h => h.OnEndDrag(data));
        }
        Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-6)); i++) Frame();
    }

    /// <summary>The screen as text: one line per object under the path, or under every root.</summary>
    public static string Show(string path = "")
    {
        var text = new StringBuilder();
        void Line(Transform t, string prefix)
        {
            var at = prefix + t.name;
            text.Append(at);
            if (t.GetComponent<Text>() is Text label) text.Append(" text=\"" + label.text + "\"");
            if (t.GetComponent<Image>() is Image image) text.Append(" sprite=" + (image.sprite ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture));
            if (t.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) text.Append(" sprite=" + (sprite.sprite ? sprite.sprite.name : "none"));
            if (t.GetComponent<Button>() is Button button) text.Append(button.interactable ? " [button]" : " [button off]");
            text.AppendLine(" pos=" + t.localPosition + " scale=" + t.localScale);
            for (int i = 0; i < t.childCount; i++) Line(t.GetChild(i), at + "/");
        }
        if (path != "")
        {
            var t = Find(path).transform;
            Line(t, path.Substring(0, path.Length - t.name.Length));
        }
        else
            foreach (var root in Engine.Roots) Line(root, "");
        return text.ToString();
    }
}

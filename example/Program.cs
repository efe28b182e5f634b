// The start: plays Unity's part. It builds the scene, then runs one frame after each typed command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Simulated seconds per frame. Each accepted command runs one frame of this length, and wait
    /// runs as many frames as fit its seconds.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        // The first argument must spell a RuntimePlatform member exactly, or Enum.Parse throws; it
        // defaults to Android. The second is the save folder, default data, taken relative to the
        // working directory.
        Start(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android, args.Length > 1 ? args[1] : "data");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    // Builds the scene; its first frame runs with the first command.
    public static void Start(RuntimePlatform platform, string dataPath)
    {
        // These are set before the scene is built, so scripts woken during Engine.Load already see
        // the platform and save path.
        Application.platform = platform;
        Application.persistentDataPath = Path.GetFullPath(dataPath);
        Engine.Load(Scene.Build);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "call":
                // Takes the first component whose class name matches, without namespace; First
                // throws if none does.
                var target = Find<Component>(words[1]);
                var given = words.Length - 3;
                // Picks the first method of that name that has at least as many parameters as
                // there are given words, and no more required parameters than that. For example,
                // call GameMenu OpenMenu 2 gives one word, so OpenMenu() is passed over for
                // OpenMenu(float).
                var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(m => m.Name == words[2]
                    && m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.IsOptional) <= given);
                // Each given word is parsed to its parameter's type in order. Parameters beyond
                // them take their default values.
                var result = method.Invoke(target, method.GetParameters().Select((p, i) => i < given ? Parse(words[3 + i], p.ParameterType) : p.DefaultValue).ToArray());
                if (method.ReturnType != typeof(void)) Console.WriteLine(result);
                break;
            case "set":
                object owner = Find<Component>(words[1]);
                // Each name but the last is read to reach the owner of the last. The last gets the
                // remaining words joined by single spaces, so a text value may hold spaces.
                var path = words[2].Split('.');
                foreach (var name in path.Take(path.Length - 1)) owner = Member(owner, name, null);
                Member(owner, path.Last(), string.Join(" ", words.Skip(3)));
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(words[1]);
                // Taking the key out of last and putting it in held makes this frame see it newly
                // held. Run clears held after the frame, so the key stays held for this one frame
                // only.
                Input.last.Remove(key);
                Input.held.Add(key);
                break;
            case "enter":
            case "exit":
                // Sends the trigger message to the first object named by the first word, passing
                // the Collider on the first object named by the second.
                Find<GameObject>(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find<GameObject>(words[2]).GetComponent<Collider>());
                break;
            case "wait":
                // The loop runs one frame fewer than the rounded count because Run adds a frame
                // after the switch. wait 1 gives 50 frames in all; wait 0.01 rounds 0.5 to 0 (to
                // even) and still runs one frame.
                for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i++) Engine.Frame(FrameTime);
                break;
            case "show":
                // Show recurses down from each root object.
                foreach (var go in Engine.objects.Where(o => o.transform.parent == null).ToArray()) Show(go, "");
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.all) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            // An unknown command returns before the frame step, so no time passes.
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Every known command, show and prefs included, then runs one frame, after which typed
        // keys are released.
        Engine.Frame(FrameTime);
        Input.held.Clear();
    }

    // A component by its type's name, or an object by its name.
    static T Find<T>(string name) where T : class =>
        (typeof(T) == typeof(GameObject) ? Engine.objects.Where(o => o.name == name).Cast<T>()
            : Engine.objects.SelectMany(o => o.components).Where(c => c.GetType().Name == name).Cast<T>()).First();

    // Reads a field or property, or sets it when a value is given.
    static object Member(object owner, string name, string value)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // A field wins over a property of the same name. A null value means read, which every path
        // step but the last uses.
        var field = owner.GetType().GetField(name, flags);
        var property = owner.GetType().GetProperty(name, flags);
        if (value == null) return field != null ? field.GetValue(owner) : property.GetValue(owner);
        if (field != null) field.SetValue(owner, Parse(value, field.FieldType));
        else property.SetValue(owner, Parse(value, property.PropertyType));
        return null;
    }

    static object Parse(string text, Type type)
    {
        // Enums are parsed by member name. Vector2 and Vector3 take comma-separated numbers
        // without spaces, such as 1,0,2. Anything else goes through Convert with the invariant
        // culture, so decimals use a dot.
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type != typeof(Vector3) && type != typeof(Vector2)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        var n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Vector2(n[0], n[1]);
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object hides itself and its whole subtree.
        if (!go.activeInHierarchy) return;
        // UI objects have a RectTransform and print no world position.
        var line = indent + go.name + (go.transform is RectTransform ? "" : " at " + go.transform.position);
        // Each known component adds its state, so a slider at 0.5 adds value 0.50; other
        // components add nothing.
        foreach (var c in go.components)
            line += c switch
            {
                Text text => " \"" + text.text + "\"",
                InputField input => " [" + input.text + "]",
                Slider slider => " value " + slider.value.ToString("F2"),
                CanvasGroup group => " alpha " + group.alpha.ToString("F2"),
                Button button => button.interactable ? " button on" : " button off",
                Image image => image.enabled ? " image" : " image off",
                RawImage raw => raw.enabled && raw.texture != null ? " icon" : " no icon",
                _ => ""
            };
        Console.WriteLine(line);
        // Children follow their parent, indented two more spaces.
        foreach (var child in go.transform.children) Show(child.gameObject, indent + "  ");
    }
}

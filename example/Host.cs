/*
 * Drives the game from typed commands. Run passes each input line to Execute, which strips a '#'
 * comment, splits the line into words, dispatches the first word and prints results or errors to
 * Output. Objects are found by scene path, inactive ones included, and components by type name.
 * Fields and properties are reached by reflection, non-public ones included, while call reaches
 * only public methods. Convert turns argument text into the needed type. A writing PhotonStream
 * made by one call is kept in lastStream, so a later read argument can replay it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The example host: does the engine's part (scenes, the frame loop, input) from typed commands.
/// load, step, call, set, get, touch, leave; '#' starts a comment. See README.md.
/// </summary>
public class Host
{
    /// <summary>
    /// Types are looked up only in these three assemblies: the game's, the engine's and the
    /// joystick's.
    /// </summary>
    static readonly Assembly[] Assemblies = { typeof(EventHandler).Assembly, typeof(GameObject).Assembly, typeof(ETCJoystick).Assembly };

    /// <summary>
    /// Output can be replaced to capture everything the host prints.
    /// </summary>
    public TextWriter Output = Console.Out;

    /// <summary>
    /// Reads until ReadLine returns null at the end of input, executing one line at a time.
    /// </summary>
    public void Run(TextReader reader)
    {
        string line;
        while ((line = reader.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>
    /// Any exception thrown by a command is caught and printed as one error line, so a failing
    /// command does not end Run.
    /// </summary>
    public void Execute(string line)
    {
        // The comment is stripped before quotes are parsed, so a '#' inside quotes still ends the
        // line.
        int hash = line.IndexOf('#');
        if (hash >= 0)
            line = line.Substring(0, hash);
        // Words are split at spaces; "double quotes" keep a text with spaces together.
        string[] words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|\\S+")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // Blank lines and comment-only lines do nothing.
        if (words.Length == 0)
            return;
        try
        {
            switch (words[0])
            {
                // A command with too few words throws IndexOutOfRangeException, which the catch
                // below prints.
                case "load": SceneManager.LoadScene(words[1]); break;
                case "step": EngineLoop.Step(Number(words[1])); break;
                case "call": Call(words); break;
                case "set": Set(words); break;
                // For example, get Goat PlayerController.isControl prints Goat
                // PlayerController.isControl = False.
                case "get": Output.WriteLine(words[1] + (words.Length > 2 ? " " + words[2] : string.Empty) + " = " + Show(Get(words))); break;
                case "touch": Touch(words[1], words[2], true); break;
                case "leave": Touch(words[1], words[2], false); break;
                default: Output.WriteLine("error: unknown command " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown by an invoked method, so the wrapper is peeled
            // off to print the real type and message.
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>A scene path as GameObject.Find takes it, found among inactive objects too.</summary>
    public static GameObject Find(string path)
    {
        // The first segment is matched against every transform under every root, inactive ones
        // included, in hierarchy order. The rest of the path is resolved with Transform.Find below
        // that match. For Hud/Buttons/Jump, the first Hud that has Buttons/Jump under it is
        // returned. If there is no match, the method throws.
        string[] parts = path.Split('/');
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                if (t.name != parts[0])
                    continue;
                Transform found = parts.Length == 1 ? t : t.Find(string.Join("/", parts.Skip(1)));
                if (found)
                    return found.gameObject;
            }
        }
        throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns the first type whose short or full name matches, in assembly order, or null if none
    /// does.
    /// </summary>
    static Type FindType(string name) =>
        Assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);

    /// <summary>A component by its type name; "GameObject" names the object itself.</summary>
    static object FindComponent(GameObject obj, string typeName)
    {
        // Otherwise the method returns the first component whose runtime type name matches and
        // throws if there is none.
        if (typeName == "GameObject")
            return obj;
        Component c = obj.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == typeName);
        if (!c)
            throw new ArgumentException(obj.name + " has no " + typeName);
        return c;
    }

    /// <summary>Resolves "Object Component.member" or "Type.staticMember" to a target and the member chain left.</summary>
    static (object target, Type type, string[] chain) Resolve(string[] words)
    {
        // With at least three words and a second word that is not Type.member, the object form is
        // used. In Goat PlayerController.cameraFollowT.name, the first chain word picks the
        // component and the rest become the member chain. Otherwise, for example in
        // Constants.NUMBER_OF_LEVELS, the target is null and the members are static.
        if (words.Length >= 3 && !IsStatic(words[1]))
        {
            string[] chain = words[2].Split('.');
            object c = FindComponent(Find(words[1]), chain[0]);
            return (c, c.GetType(), chain.Skip(1).ToArray());
        }
        string[] parts = words[1].Split('.');
        Type type = FindType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
        return (null, type, parts.Skip(1).ToArray());
    }

    static bool IsStatic(string word) => word.Contains('.') && FindType(word.Split('.')[0]) != null;

    /// <summary>
    /// FlattenHierarchy also exposes static members inherited from base classes.
    /// </summary>
    const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    /// <summary>
    /// A field takes precedence over a property of the same name.
    /// </summary>
    static MemberInfo Member(Type type, string name) =>
        (MemberInfo)type.GetField(name, Flags) ?? type.GetProperty(name, Flags) ?? throw new ArgumentException(type.Name + " has no " + name);

    static object Read(object target, MemberInfo m) => m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);

    static void Write(object target, MemberInfo m, object value)
    {
        if (m is FieldInfo f) f.SetValue(target, value);
        else ((PropertyInfo)m).SetValue(target, value);
    }

    static Type TypeOf(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;

    /// <summary>
    /// Each step reads from the value before it and takes its runtime type. If a middle value is
    /// null, the next lookup throws, and the error is printed.
    /// </summary>
    object Get(string[] words)
    {
        var (target, type, chain) = Resolve(words);
        object value = target;
        foreach (string name in chain)
        {
            value = Read(value, Member(type, name));
            type = value?.GetType();
        }
        return value;
    }

    void Set(string[] words)
    {
        var (target, type, chain) = Resolve(words);
        // The last word is always the value text.
        SetChain(target, type, chain, 0, words[words.Length - 1]);
    }

    /// <summary>Sets the last member of the chain, writing structs back on the way out.</summary>
    static object SetChain(object target, Type type, string[] chain, int i, string text)
    {
        MemberInfo m = Member(type, chain[i]);
        if (i == chain.Length - 1)
            Write(target, m, Convert(text, TypeOf(m)));
        else
        {
            object inner = Read(target, m);
            inner = SetChain(inner, inner.GetType(), chain, i + 1, text);
            if (inner.GetType().IsValueType)
                Write(target, m, inner);
        }
        return target;
    }

    /// <summary>
    /// The static form, call Type.Method a b, takes its arguments from the third word on. The
    /// object form, call Obj Component.Method a b, takes them from the fourth.
    /// </summary>
    void Call(string[] words)
    {
        object target;
        Type type;
        string name;
        int first;
        if (IsStatic(words[1]))
        {
            string[] parts = words[1].Split('.');
            type = FindType(parts[0]);
            target = null;
            name = parts[1];
            first = 2;
        }
        else
        {
            string[] parts = words[2].Split('.');
            target = FindComponent(Find(words[1]), parts[0]);
            type = target.GetType();
            name = parts[1];
            first = 3;
        }
        string[] args = words.Skip(first).ToArray();
        // Public methods only, as a button's onClick reaches them; the billing stand-in answers
        // unpaid, and its test hook (a paid purchase) is not reachable from here.
        if (type.Namespace == typeof(Prime31.GoogleIAB).Namespace)
            throw new ArgumentException("the billing stand-in is not reachable from commands");
        // Picks the first public method with that name that accepts the given number of arguments
        // once parameters with default values are counted. Overloads are tried in the order
        // GetMethods returns them.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).FirstOrDefault(x => x.Name == name && x.GetParameters().Length >= args.Length
            && x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue))
            ?? throw new ArgumentException(type.Name + " has no " + name + " taking " + args.Length);
        ParameterInfo[] ps = method.GetParameters();
        // Parameters beyond the given text take their declared default values.
        object[] values = ps.Select((p, k) => k < args.Length ? Convert(args[k], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(target, values);
        // The contents of every writing stream argument are printed after the call.
        foreach (PhotonStream written in values.OfType<PhotonStream>().Where(x => x.IsWriting))
            Output.WriteLine("stream = " + Show(written.ToArray()));
        // A returned IEnumerator is started as a coroutine on the target instead of being printed.
        // Any other non-void result is printed.
        if (result is IEnumerator routine && target is MonoBehaviour behaviour)
            behaviour.StartCoroutine(routine);
        else if (method.ReturnType != typeof(void))
            Output.WriteLine(name + " = " + Show(result));
    }

    /// <summary>
    /// Shared across commands: each "write" stream replaces it, and "read" streams copy from it.
    /// </summary>
    static PhotonStream lastStream;

    static object Convert(string text, Type type)
    {
        if (text.StartsWith("@"))
        {
            GameObject obj = Find(text.Substring(1));
            // For a component type, the method returns the found object's component of that type.
            return type == typeof(GameObject) || type == typeof(object) ? obj : obj.GetComponent(type);
        }
        if (text == "null") return null;
        // A network stream: "write" makes a writing one (printed after the call), "read" reads back the last written.
        if (type == typeof(PhotonStream)) return text == "write" ? lastStream = new PhotonStream(true) : new PhotonStream(false, lastStream?.ToArray());
        if (type == typeof(PhotonMessageInfo)) return new PhotonMessageInfo();
        // An RPC's arguments (PhotonView.RPC's params), comma-separated: whole numbers, else text.
        if (type == typeof(object[])) return text.Split(',').Select(w => int.TryParse(w, out int n) ? (object)n : w).ToArray();
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(Vector3))
        {
            // 1,2.5,3 becomes (1, 2.5, 3). Fewer than three parts throws.
            float[] v = text.Split(',').Select(Number).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(object)) return text;
        return System.Convert.ChangeType(Number(text), type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A destroyed Unity object tests false and prints null. Floats keep at most two decimals, so
    /// 1/3 prints 0.33. Strings are matched before IEnumerable, so they print quoted rather than
    /// character by character, and lists are shown recursively.
    /// </summary>
    public static string Show(object value)
    {
        switch (value)
        {
            case null: return "null";
            case UnityEngine.Object o when !o: return "null";
            case UnityEngine.Object o: return o.name;
            case float f: return f.ToString("0.##", CultureInfo.InvariantCulture);
            case string s: return "\"" + s + "\"";
            case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
            default: return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Uses the first Collider on each object. A trigger message is sent for both touch and leave,
    /// and a collision message only on touch.
    /// </summary>
    static void Touch(string a, string b, bool enter)
    {
        Collider first = Find(a).GetComponent<Collider>(), second = Find(b).GetComponent<Collider>();
        PhysicsMessages.Trigger(first, second, enter);
        if (enter)
            PhysicsMessages.Collide(first, second);
    }
}

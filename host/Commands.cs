// The player's input as typed commands, and `show`, which prints what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Set only by the quit command and never cleared here; once true, every later Run returns
    /// false, even for blank or comment lines, so Program stops reading input.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Runs one command line and one frame after it; false once the run should end.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        // Splits into at most two parts, the command word and the untouched rest, so "type box
        // hello world" gives "type" and "box hello world".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with '#' run no command and advance no frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return !quit;
        string rest = words.Length > 1 ? words[1] : "";
        try
        {
            Do(words[0], rest, output);
            // The frame runs only when the command succeeded; a thrown error skips it.
            Scene.Frame();
        }
        catch (Exception e)
        {
            // Game methods reached through reflection report their errors wrapped in
            // TargetInvocationException, so the inner exception is printed to name the game's own
            // error. Errors are printed rather than rethrown, so a script carries on with its next
            // line.
            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            output.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
        }
        // The run also ends when the engine runtime reports that the game asked to quit.
        return !quit && !EngineRuntime.quitRequested;
    }

    static void Do(string cmd, string rest, TextWriter output)
    {
        // Commands that take multi-word text (send, type, set) rejoin the tail of args. A missing
        // argument throws IndexOutOfRangeException, which Run prints.
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (cmd)
        {
            case "send":
                // "send box Open a b" calls Open with "a b"; with only two words the argument is
                // null, and Convert turns that into the parameter type's default.
                Send(Find(args[0]), args[1], args.Length > 2 ? string.Join(" ", args.Skip(2)) : null);
                break;
            case "tap":
                Find(args[0]).GetComponent<tk2dUIItem>().SimulateClick();
                break;
            case "press":
            case "drag":
            case "release":
                // press and drag hold the pointer down at x,y; release lifts it there.
                EngineRuntime.SetPointer(new Vector3(Num(args[0]), Num(args[1]), 0), cmd != "release");
                break;
            case "type":
                SetText(Find(args[0]), string.Join(" ", args.Skip(1)));
                break;
            case "key":
                // The whole rest of the line is matched to a KeyCode name ignoring case, as in
                // "key escape".
                EngineRuntime.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                break;
            case "gui":
                EngineRuntime.PressGuiButton(rest);
                break;
            case "wait":
                // At 30 frames per second, "wait 0.5" rounds to 15 and loops 14 times; Run adds
                // the 15th frame after the command.
                for (int i = (int)Math.Round(Num(rest) * 30); i > 1; i--)
                    Scene.Frame();
                break;
            case "show":
                Show(output, rest);
                break;
            case "add":
                Add(args[0], args[1]);
                break;
            case "set":
                // "set sync-fail on" or "off" switches BattleForceClient.fail instead of naming a
                // field path.
                if (args[0] == "sync-fail")
                    BattleForceClient.fail = args[1] == "on";
                else
                    Set(Find(args[0]), args[1].Split('.'), args.Length > 2 ? string.Join(" ", args.Skip(2)) : null);
                break;
            case "active":
                Find(args[0]).SetActive(args[1] == "on");
                break;
            case "quit":
                quit = true;
                break;
            default:
                throw new ArgumentException("unknown command " + cmd);
        }
    }

    static float Num(string s)
    {
        // Invariant culture, so "0.5" parses with a dot whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// PATH is object names from a root joined by '/'; a first name that is no root is looked up
    /// anywhere in the scene.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // An exact root name wins; otherwise each root is searched in turn and the first object
        // anywhere with that name is used.
        Transform t = EngineRuntime.Roots.Where(r => r.name == names[0]).Select(r => r.transform).FirstOrDefault()
            ?? EngineRuntime.Roots.Select(r => Search(r.transform, names[0])).FirstOrDefault(x => x != null);
        for (int i = 1; t != null && i < names.Length; i++)
            t = t.Cast<Transform>().FirstOrDefault(c => c.name == names[i]);
        if (t == null)
            throw new ArgumentException("no object " + path);
        return t.gameObject;
    }

    static Transform Search(Transform t, string name)
    {
        if (t.name == name)
            return t;
        // Pre-order depth-first: the object itself, then each child's subtree in order, so the
        // first match found is returned.
        return t.Cast<Transform>().Select(c => Search(c, name)).FirstOrDefault(x => x != null);
    }

    /// <summary>
    /// What a button wired to METHOD does: the method runs on every component of the object
    /// that has it, the argument converted to the parameter (a path for component parameters).
    /// </summary>
    static void Send(GameObject go, string method, string arg)
    {
        bool found = false;
        foreach (Component c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = null;
            // Looks at the declared methods of each type from the component's own type down
            // through its bases, including private ones, and stops at the first level with a
            // method of that name taking at most one parameter. A derived method therefore hides a
            // base one.
            for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null)
                continue;
            found = true;
            ParameterInfo[] ps = m.GetParameters();
            // A method without parameters ignores any argument given.
            object[] values = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
            object result = m.Invoke(c, values);
            // An IEnumerator result is started as a coroutine on the same component; otherwise its
            // body would never run.
            if (result is System.Collections.IEnumerator e)
                ((MonoBehaviour)c).StartCoroutine(e);
        }
        // Throws only when no component on the object had a matching method.
        if (!found)
            throw new ArgumentException("no method " + method + " on " + go.name);
    }

    static object Convert(string arg, Type type)
    {
        // A missing argument becomes the type's default: 0, false or a zero vector for value
        // types, null otherwise.
        if (arg == null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type == typeof(GameObject))
            return Find(arg);
        if (typeof(Component).IsAssignableFrom(type))
            return Find(arg).GetComponent(type);
        if (type == typeof(Vector3))
        {
            // Accepts "(1,2,3)" or "1,2,3"; only parentheses at the ends are trimmed.
            float[] n = arg.Trim('(', ')').Split(',').Select(Num).ToArray();
            return new Vector3(n[0], n[1], n[2]);
        }
        if (type.IsEnum)
            return Enum.Parse(type, arg, true);
        // Numbers, bools and strings go through ChangeType with invariant culture.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void SetText(GameObject go, string text)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            // Components are tried in order: first a writable public string property "Text" or
            // "text", then a public string field "text". The first hit wins and later components
            // are left alone.
            PropertyInfo p = c.GetType().GetProperty("Text") ?? c.GetType().GetProperty("text");
            if (p != null && p.PropertyType == typeof(string) && p.CanWrite)
            {
                p.SetValue(c, text);
                return;
            }
            FieldInfo f = c.GetType().GetField("text");
            if (f != null && f.FieldType == typeof(string))
            {
                f.SetValue(c, text);
                return;
            }
        }
        throw new ArgumentException("no text input on " + go.name);
    }

    /// <summary>
    /// What the editor's inspector does: sets a field or property of the object's COMPONENT, or one
    /// inside a plain object that a field holds (SeTester.attackPacket.se), the value read as for send.
    /// </summary>
    static void Set(GameObject go, string[] names, string value)
    {
        // The first name is resolved by Scene.FindType: a game type by full name, else an engine
        // type by simple name.
        object o = go.GetComponent(Scene.FindType(names[0]) ?? throw new ArgumentException("no component " + names[0]));
        BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // The loop ends only by return or throw. Each name before the last steps into that
        // member's value, with a field preferred over a property of the same name. A null value on
        // the way makes the next lookup throw.
        for (int i = 1; ; i++)
        {
            FieldInfo f = o.GetType().GetField(names[i], all);
            PropertyInfo p = f == null ? o.GetType().GetProperty(names[i], all) : null;
            if (f == null && p == null)
                throw new ArgumentException("no field " + names[i]);
            if (i == names.Length - 1)
            {
                if (f != null)
                    f.SetValue(o, Convert(value, f.FieldType));
                else
                    p.SetValue(o, Convert(value, p.PropertyType));
                return;
            }
            o = f != null ? f.GetValue(o) : p.GetValue(o);
        }
    }

    static void Add(string path, string component)
    {
        // "Menu/Shop" gives parent Menu and name Shop; with no '/' (cut -1) or a leading '/' (cut
        // 0), the object becomes a new root.
        int cut = path.LastIndexOf('/');
        Transform parent = cut > 0 ? Find(path.Substring(0, cut)).transform : null;
        Transform old = parent != null ? parent.Find(path.Substring(cut + 1)) : null;
        // An existing child with that name is reused, so adding to the same path again puts
        // another component on it.
        GameObject go = old != null ? old.gameObject : new GameObject(path.Substring(cut + 1));
        // Kept inactive until Fill has set the new component's fields, so it starts only with them
        // in place.
        go.SetActive(false);
        go.transform.parent = parent;
        Type t = Scene.FindType(component);
        if (t == null)
            throw new ArgumentException("no component " + component);
        Scene.Fill(go.AddComponent(t), 0);
        go.SetActive(true);
    }

    /// <summary>
    /// Active objects under PATH (every root when none), indented by depth, with their texts and
    /// sprite names, local position, scale and rotation where not the defaults (a camera's native
    /// resolution and size); with no PATH, the playing music and the muted buses first.
    /// </summary>
    public static void Show(TextWriter output, string path)
    {
        // With no path, music and muted buses come first, then each root, walked from a copy of
        // the root list.
        if (path == "")
        {
            PlaylistController music = MasterAudio.PlayingPlaylist;
            output.WriteLine("music: " + (music != null ? music.clipName : ""));
            output.WriteLine("muted: " + string.Join(" ", MasterAudio.mutedBuses));
            foreach (GameObject root in EngineRuntime.Roots.ToArray())
                Show(output, root.transform, 0);
        }
        else
            Show(output, Find(path).transform, 0);
    }

    static void Show(TextWriter output, Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        string line = new string(' ', depth * 2) + t.name;
        // Compares the rounded text, so values within rounding of the default, such as 0.001,
        // print nothing.
        if (Vec(t.localPosition) != Vec(Vector3.zero))
            line += " pos " + Vec(t.localPosition);
        if (Vec(t.localScale) != Vec(Vector3.one))
            line += " scale " + Vec(t.localScale);
        if (Vec(t.localRotation.eulerAngles) != Vec(Vector3.zero))
            line += " rot " + Vec(t.localRotation.eulerAngles);
        foreach (Component c in t.GetComponents<Component>())
        {
            // Only engine components such as text meshes, sprites and cameras are read; game
            // components are skipped.
            if (c.GetType().Assembly != Scene.engine)
                continue;
            object text = Get(c, "text");
            if (text is string s && s != "")
                line += " \"" + s.Replace("\n", "\\n") + "\"";
            // A tk2d sprite definition's name is used first, else the name of an object in a
            // "sprite" member; a missing member gives null and adds nothing.
            object sprite = (Get(c, "CurrentSprite") as tk2dSpriteDefinition)?.name ?? (Get(c, "sprite") as UnityEngine.Object)?.name;
            if (sprite is string n && n != "")
                line += " [" + n + "]";
            if (c is tk2dCamera cam)
                line += " native " + cam.nativeResolutionWidth + "x" + cam.nativeResolutionHeight + " size " + cam.GetComponent<Camera>()?.orthographicSize;
        }
        output.WriteLine(line);
        // Children of an inactive object are never visited, since the check above returns first.
        foreach (Transform child in t)
            Show(output, child, depth + 1);
    }

    static string Vec(Vector3 v)
    {
        // Rounds to two places; adding 0 turns -0 into 0, so a value of -0.001 prints "0" rather
        // than "-0". For example, (0.5, 1.23456, 0) prints "(0.5, 1.23, 0)".
        return "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(n => (Math.Round(n, 2) + 0).ToString(CultureInfo.InvariantCulture))) + ")";
    }

    static object Get(Component c, string name)
    {
        PropertyInfo p = c.GetType().GetProperty(name);
        // Indexers are skipped; a public property is tried first, then a public field, else null.
        if (p != null && p.GetIndexParameters().Length == 0)
            return p.GetValue(c);
        FieldInfo f = c.GetType().GetField(name);
        return f != null ? f.GetValue(c) : null;
    }
}

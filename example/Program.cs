// The host: the part of the Unity editor and player that starts the game, builds scenes (Scenes.cs)
// and hands a player's input to it. Arguments, then one command a line from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Every number parsed or printed goes through this culture, so "1.5" means one and a half
    /// whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Instance members of any visibility, so Send, Set and Show reach private fields and methods
    /// too; static members are not matched.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Returns 0 whatever happens, because errors in commands are printed by Exec instead of ending
    /// the process.
    /// </summary>
    public static int Main(string[] args)
    {
        // Setup must run first: it registers the scene names that Load checks and sets the
        // platform before any scene is built.
        Setup(args.Contains("--android"));
        // The first argument not starting with "--" names the scene, in any position; without one
        // the main menu loads. For example "Demo --android" loads Demo on the Android platform.
        Load(args.FirstOrDefault(a => !a.StartsWith("--")) ?? SceneName.nMain, Console.Out);
        Run(Console.In, Console.Out);
        return 0;
    }

    // Prefs file: $HELI_PREFS or ./player.prefs; Resources: $HELI_RESOURCES or the first Resources/ found
    // walking up from the executable, else from the working directory or this source file.
    public static void Setup(bool android)
    {
        // Resolved to a full path now, so a later change of working directory does not move the
        // prefs file.
        EngineHost.PrefsPath = Environment.GetEnvironmentVariable("HELI_PREFS") ?? Path.GetFullPath("player.prefs");
        // Each FindUp returns null when no folder up to the root holds Resources, letting ?? try
        // the next start; if all three fail the path stays null.
        EngineHost.ResourcesPath = Environment.GetEnvironmentVariable("HELI_RESOURCES")
            ?? FindUp(AppContext.BaseDirectory) ?? FindUp(Directory.GetCurrentDirectory()) ?? FindUp(Source());
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
        SystemInfo.supportsGyroscope = true;   // the phone has one
        Scenes.Register();
    }

    /// <summary>
    /// CallerFilePath is filled in at compile time with this source file's path, so this fallback
    /// is the folder the source lay in when built.
    /// </summary>
    static string Source([System.Runtime.CompilerServices.CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    /// <summary>
    /// Checks dir itself first, then each parent, so the nearest Resources folder wins: from
    /// example/bin/Debug it finds example/Resources before any higher one.
    /// </summary>
    static string FindUp(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
        return null;
    }

    /// <summary>
    /// Commands run strictly in input order; reading stops at end of input or at the first quit,
    /// leaving any later lines unread.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Exec(line, output)) break;
    }

    // Runs one command; false on quit.
    public static bool Exec(string line, TextWriter o)
    {
        var a = Split(line);
        // Blank lines and lines whose first word starts with # are skipped and keep the loop
        // going.
        if (a.Count == 0 || a[0].StartsWith("#")) return true;
        try
        {
            // Arguments are read by index without count checks: a missing one throws
            // ArgumentOutOfRangeException, which is reported below as bad arguments.
            switch (a[0])
            {
                case "quit": return false;
                case "wait": EngineHost.Step(F(a[1])); break;
                case "load": Load(a[1], o); break;
                case "click": Click(a[1], o); break;
                case "drag":
                    // drag sends press, one drag by the given delta, then release, all within this
                    // call with no frame stepped between them; the object must be active.
                    var d = Need(a[1], true);
                    d.SendMessage("OnPress", true); d.SendMessage("OnDrag", new Vector2(F(a[2]), F(a[3]))); d.SendMessage("OnPress", false);
                    break;
                // Everything after the method name is rejoined with single spaces, so "send A Say
                // hi   there" passes "hi there"; with no argument, SendMessage gets none.
                case "send": Send(a[1], a[2], a.Count > 3 ? string.Join(" ", a.Skip(3)) : null); break;
                case "touch": EasyTouch.HostTouch(a[1], int.Parse(a[2]), new Vector2(F(a[3]), F(a[4]))); break;
                // Any word but "out" counts as pinching in.
                case "pinch": EasyTouch.HostPinch(a[1] == "out", F(a[2])); break;
                case "stick":
                    // A second word of "end" releases the stick; otherwise two numbers give its
                    // position and it stays held until released.
                    if (a[2] == "end") EasyJoystick.HostRelease(a[1]);
                    else EasyJoystick.HostHold(a[1], new Vector2(F(a[2]), F(a[3])));
                    break;
                // Only "down" presses; any other word releases.
                case "button": EasyButton.HostPress(a[1], a[2] == "down"); break;
                // Key names match in any case; an unknown name makes Enum.Parse throw
                // ArgumentException, which is printed as an error.
                case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), a[2] == "down"); break;
                // Tilt and gyro values persist until the next such command.
                case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); break;
                case "gyro": Input.gyro.attitude = new Quaternion(F(a[1]), F(a[2]), F(a[3]), F(a[4])); break;
                case "guiclick": GUI.Click(new Vector2(F(a[1]), F(a[2]))); break;
                case "collide": Collide(a); break;
                case "trigger":
                    var msg = a[1] == "enter" ? "OnTriggerEnter" : a[1] == "stay" ? "OnTriggerStay" : a[1] == "exit" ? "OnTriggerExit" : null;
                    if (msg == null) { o.WriteLine("trigger: enter, stay or exit"); break; }
                    // stay with seconds: sent every frame for that long, as physics does while they touch
                    var tg = Need(a[2], true); var other = ColliderOf(a[3]);
                    // With seconds, the message repeats once per frame: at a frame time of 0.02,
                    // 0.5 seconds gives 25 frames, and a positive time too short to round to one
                    // frame still gives one. Without seconds, frames is 0 and a single message
                    // goes out with no frame stepped.
                    int frames = a.Count > 4 ? Math.Max(1, (int)Math.Round(F(a[4]) / EngineHost.FrameTime)) : 0;
                    if (frames == 0) tg.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
                    // Each message goes out before its frame is stepped, so the first one lands on
                    // the current frame.
                    for (int i = 0; i < frames; i++) { tg.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver); EngineHost.Step(EngineHost.FrameTime); }
                    break;
                case "new":
                    // An existing object is reused, so "new" on a present path only adds the
                    // listed components; any missing part of the path is created.
                    var go = Find(a[1]) ?? Create(a[1]);
                    foreach (var c in a.Skip(2)) go.AddComponent(TypeOf(c));
                    break;
                // The value is the rest of the line, rejoined with single spaces.
                case "set": Set(a[1], a[2], a[3], string.Join(" ", a.Skip(4))); break;
                case "show": Show(a.Count > 1 ? a[1] : null, o); break;
                case "prefs":
                    var p = EngineHost.PrefsPath;
                    o.WriteLine(p != null && File.Exists(p) ? File.ReadAllText(p).TrimEnd() : "(no prefs saved)");
                    break;
                default: o.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (HostError e) { o.WriteLine(e.Message); }
        catch (Exception e) when (e is ArgumentOutOfRangeException || e is FormatException) { o.WriteLine("bad arguments: " + line); }
        catch (Exception e) { o.WriteLine("error: " + (e.InnerException ?? e).Message); }
        // Flushed after every command so output going to a pipe keeps pace with the input.
        o.Flush();
        return true;
    }

    /// <summary>
    /// Messages meant for the user; Exec prints them without a prefix.
    /// </summary>
    public class HostError : Exception { public HostError(string m) : base(m) { } }

    /// <summary>
    /// Splits on whitespace outside double quotes; the quotes themselves are dropped and may sit
    /// mid-word. click "UI/My Button" gives two words, a"b c"d gives the single word "ab cd", and
    /// "" gives an empty word because any is set.
    /// </summary>
    static List<string> Split(string line)
    {
        var r = new List<string>(); var sb = new StringBuilder(); bool q = false, any = false;
        foreach (char ch in line.Trim())
        {
            if (ch == '"') { q = !q; any = true; }
            else if (char.IsWhiteSpace(ch) && !q) { if (any) r.Add(sb.ToString()); sb.Clear(); any = false; }
            else { sb.Append(ch); any = true; }
        }
        // Adds the last word, which no trailing space closed.
        if (any) r.Add(sb.ToString());
        return r;
    }

    /// <summary>
    /// Throws FormatException on bad text, which Exec reports as bad arguments.
    /// </summary>
    static float F(string s) => float.Parse(s, Inv);

    public static void Load(string scene, TextWriter o)
    {
        // Names come from Scenes.Register; an unknown one only prints a message and leaves the
        // current scene in place.
        if (!Scenes.Names.Contains(scene)) { o.WriteLine("unknown scene: " + scene); return; }
        Application.LoadLevel(scene);
        EngineHost.Step(EngineHost.FrameTime);   // its first frame, as the player sees it
    }

    // NGUI's click: OnClick to an active object whose collider, if it has one, is enabled.
    public static void Click(string path, TextWriter o)
    {
        var go = Need(path, true);
        var col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) { o.WriteLine("not clickable (collider off): " + path); return; }
        go.SendMessage("OnClick");
    }

    // SendMessage with the argument converted to what the receiving method takes.
    public static void Send(string path, string method, string arg)
    {
        var go = Need(path, true);
        if (arg == null) { go.SendMessage(method); return; }
        var m = Comps(go).OfType<MonoBehaviour>()
            .Select(b => b.GetType().GetMethod(method, All, null, new[] { typeof(string) }, null)
                ?? b.GetType().GetMethods(All).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1))
            .FirstOrDefault(x => x != null);
        go.SendMessage(method, m == null ? arg : Convert(arg, m.GetParameters()[0].ParameterType));
    }

    /// <summary>
    /// Words are: object, the collider's object, relative velocity x y z, then an optional contact
    /// point; the point is used only when all three of its numbers are present.
    /// </summary>
    static void Collide(List<string> a)
    {
        var go = Need(a[1], true);
        var other = ColliderOf(a[2]);
        var v = new Vector3(F(a[3]), F(a[4]), F(a[5]));
        // The contact point: given, or the point of the other box nearest to this object.
        Vector3 p;
        if (a.Count > 8) p = new Vector3(F(a[6]), F(a[7]), F(a[8]));
        else
        {
            // Treats the other object as a box centred on its position, half its world scale per
            // axis, without rotation, and clamps this object's position into it; Abs copes with
            // negative scale. Other at (0,0,0) with scale (2,2,2) and this at (5,0.5,0) give
            // (1,0.5,0).
            Vector3 c = other.transform.position, e = other.transform.lossyScale * 0.5f, q = go.transform.position;
            p = new Vector3(Mathf.Clamp(q.x, c.x - Mathf.Abs(e.x), c.x + Mathf.Abs(e.x)), Mathf.Clamp(q.y, c.y - Mathf.Abs(e.y), c.y + Mathf.Abs(e.y)),
                Mathf.Clamp(q.z, c.z - Mathf.Abs(e.z), c.z + Mathf.Abs(e.z)));
        }
        // DontRequireReceiver lets an object with no OnCollisionEnter handler receive it silently.
        go.SendMessage("OnCollisionEnter", new Collision(other, v, p), SendMessageOptions.DontRequireReceiver);
    }

    static Collider ColliderOf(string path)
    {
        // The collider's object may be inactive.
        var c = Need(path, false).GetComponent<Collider>();
        if (c == null) throw new HostError("no collider on " + path);
        return c;
    }

    // ---- objects by path ("A/B/C" from a root), active or not ----
    public static GameObject Find(string path)
    {
        // The first part is matched against root objects, active or not, and the rest is resolved
        // below each by Transform.Find. When roots share a name, the first under which the whole
        // path resolves wins. Leading and trailing slashes are ignored.
        var parts = path.Trim('/').Split('/');
        foreach (var root in EngineHost.Objects.Where(g => g != null && g.transform.parent == null && g.name == parts[0]).ToList())
        {
            var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Components of g itself, inactive ones included; children's components are filtered out.
    /// </summary>
    static IEnumerable<Component> Comps(GameObject g) => g.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == g);

    static GameObject Need(string path, bool active)
    {
        var go = Find(path);
        if (go == null) throw new HostError("no object: " + path);
        // activeInHierarchy fails when the object or any of its parents is inactive.
        if (active && !go.activeInHierarchy) throw new HostError("not active: " + path);
        return go;
    }

    /// <summary>
    /// Walks the path and makes each missing part; new children sit at their parent's local origin,
    /// while a new root keeps its default position.
    /// </summary>
    static GameObject Create(string path)
    {
        GameObject go = null;
        foreach (var part in path.Trim('/').Split('/'))
        {
            var next = go == null ? Find(part) : go.transform.Find(part)?.gameObject;
            if (next == null) { next = new GameObject(part); if (go != null) { next.transform.parent = go.transform; next.transform.localPosition = Vector3.zero; } }
            go = next;
        }
        return go;
    }

    public static Type TypeOf(string name)
    {
        // The engine assembly is searched before the game's, each by the exact name and then with
        // UnityEngine. in front; whatever is found must be a Component.
        var t = new[] { typeof(GameObject).Assembly, typeof(GameConfig).Assembly }.Select(x => x.GetType(name) ?? x.GetType("UnityEngine." + name)).FirstOrDefault(x => x != null);
        if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new HostError("no component type: " + name);
        return t;
    }

    // ---- set: an inspector value by reflection ----
    public static void Set(string path, string comp, string member, string value)
    {
        var go = Need(path, false);
        // GameObject acts as a pseudo component: active goes through SetActive, and a layer given
        // by name is looked up; a numeric layer and any other member fall through to reflection on
        // the GameObject.
        if (comp == "GameObject")
        {
            if (member == "active") { go.SetActive(bool.Parse(value)); return; }
            if (member == "layer" && !int.TryParse(value, out _)) { go.layer = LayerMask.NameToLayer(value); return; }
        }
        object target = comp == "GameObject" ? go : go.GetComponent(TypeOf(comp));
        if (target == null) throw new HostError("no " + comp + " on " + path);
        // Walks from the runtime type to its bases, checking a writable property before a field at
        // each level, so a member declared on the derived type wins. For example "set UI/Title
        // UILabel text Hello there" sets text to "Hello there".
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
            if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
            var f = t.GetField(member, All | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
        }
        throw new HostError("no member " + member + " on " + comp);
    }

    /// <summary>
    /// Comma-separated numbers in invariant culture, such as "1,2.5,0".
    /// </summary>
    static float[] Floats(string s) => s.Split(',').Select(F).ToArray();

    /// <summary>
    /// Tests run in order: value types first, then "null", then object paths and assets, so "null"
    /// given for a string stays the text "null".
    /// </summary>
    public static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        // Only "1", "true" in any case and "on" are true; any other text is false, with no error.
        if (t == typeof(bool)) return s == "1" || s.ToLowerInvariant() == "true" || s == "on";
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // Parsed as a double and then converted, so "2.7" into an int gives 3.
        if (t.IsPrimitive) return System.Convert.ChangeType(double.Parse(s, Inv), t, Inv);
        // Two numbers are enough: "1,2" gives (1,2,0).
        if (t == typeof(Vector3)) { var v = Floats(s); return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0); }
        if (t == typeof(Vector2)) { var v = Floats(s); return new Vector2(v[0], v[1]); }
        if (t == typeof(Vector4)) { var v = Floats(s); return new Vector4(v[0], v[1], v[2], v[3]); }
        // Three numbers are Euler angles in degrees; four are raw x, y, z, w.
        if (t == typeof(Quaternion)) { var v = Floats(s); return v.Length == 3 ? Quaternion.Euler(v[0], v[1], v[2]) : new Quaternion(v[0], v[1], v[2], v[3]); }
        // Alpha defaults to 1 when only three numbers are given.
        if (t == typeof(Color)) { var v = Floats(s); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1); }
        // Semicolon-separated layer numbers or names, each setting one bit: "0;4" gives 1 | 16 =
        // 17.
        if (t == typeof(LayerMask)) { LayerMask m = s.Split(';').Aggregate(0, (acc, n) => acc | (1 << (int.TryParse(n, out var i) ? i : LayerMask.NameToLayer(n)))); return m; }
        if (t.IsArray)
        {
            // Elements are separated by semicolons and each is converted by this same method; an
            // empty string gives an empty array.
            var parts = s.Length == 0 ? new string[0] : s.Split(';');
            var arr = Array.CreateInstance(t.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++) arr.SetValue(Convert(parts[i], t.GetElementType()), i);
            return arr;
        }
        if (s == "null") return null;
        // Paths are looked up even when the object is inactive.
        if (t == typeof(GameObject)) return Need(s, false);
        if (typeof(Component).IsAssignableFrom(t))
            return Need(s, false).GetComponent(t) ?? throw new HostError("no " + t.Name + " on " + s);
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            // An asset: from Resources, else a plain one of that name.
            var o = Resources.Load(s) is UnityEngine.Object r && t.IsInstanceOfType(r) ? r : (UnityEngine.Object)Activator.CreateInstance(t);
            // Whether loaded or made, the asset's name becomes the path's last part, so
            // "Sounds/Boom" names it "Boom"; Activator needs a public parameterless constructor.
            o.name = s.Split('/').Last();
            return o;
        }
        throw new HostError("can't set a " + t.Name);
    }

    // ---- show: what the player would see ----
    static int played;

    /// <summary>
    /// Without a path it prints the scene summary. With one it prints that object, active or not,
    /// then the fields of its game scripts.
    /// </summary>
    public static void Show(string path, TextWriter o)
    {
        if (path == null)
        {
            o.WriteLine("scene " + Application.loadedLevelName + "  time " + N(Time.time) + "  timeScale " + N(Time.timeScale));
            // Only active roots are listed, and Tree then skips inactive children.
            foreach (var g in EngineHost.Objects.Where(g => g != null && g.transform.parent == null && g.activeSelf).ToList()) Tree(g, 0, o);
            foreach (var s in GUI.drawn) o.WriteLine("gui " + s);
            // Sounds started since the last show.
            if (EngineHost.Played.Count < played) played = 0;
            if (EngineHost.Played.Count > played) o.WriteLine("played " + string.Join(", ", EngineHost.Played.Skip(played)));
            played = EngineHost.Played.Count;
            return;
        }
        var go = Need(path, false);
        // A named object is shown even when inactive, flagged first.
        if (!go.activeInHierarchy) o.WriteLine("(inactive)");
        Tree(go, 0, o);
        // Of the object named, the game scripts' fields too.
        foreach (var b in Comps(go).OfType<MonoBehaviour>().Where(b => b.GetType().Assembly == typeof(GameConfig).Assembly
            && !new[] { "UI", "Easy", "Tween", "Typewriter" }.Any(b.GetType().Name.StartsWith)))
            for (var t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (Val(f.GetValue(b)) is string v) o.WriteLine("  ." + b.GetType().Name + "." + f.Name + " = " + v);
    }

    /// <summary>
    /// One line per object, indented two spaces per depth, followed by its active children only.
    /// </summary>
    static void Tree(GameObject g, int depth, TextWriter o)
    {
        var sb = new StringBuilder(new string(' ', depth * 2)).Append(g.name);
        if (g.tag != "Untagged") sb.Append(" #" + g.tag);
        if (g.layer != 0) sb.Append(" @" + LayerMask.LayerToName(g.layer));
        var tr = g.transform;
        // Printed only when the local position is not zero. It shows the world position, adding
        // the local one when a parent exists and the two differ: a child at local (0,1,0) under a
        // parent at (5,0,0) shows pos (5,1,0) local (0,1,0).
        if (tr.localPosition != Vector3.zero) sb.Append(" pos " + V(tr.position) + (tr.parent != null && tr.localPosition != tr.position ? " local " + V(tr.localPosition) : ""));
        // Shown when the local rotation is not identity, as world Euler angles.
        if (tr.localRotation != Quaternion.identity) sb.Append(" rot " + V(tr.eulerAngles));
        if (tr.localScale != Vector3.one) sb.Append(" scale " + V(tr.localScale));
        foreach (var c in Comps(g))
            if (!(c is Transform)) sb.Append(" | ").Append(State(c));
        o.WriteLine(sb);
        for (int i = 0; i < tr.childCount; i++)
            if (tr.GetChild(i).gameObject.activeSelf) Tree(tr.GetChild(i).gameObject, depth + 1, o);
    }

    /// <summary>
    /// The type name, then " off" for a disabled Behaviour, then details from the first case that
    /// matches.
    /// </summary>
    static string State(Component c)
    {
        string s = c.GetType().Name;
        if (c is Behaviour b && !b.enabled) s += " off";
        switch (c)
        {
            case UILabel l: return s + " \"" + l.text + "\"";
            case UISprite sp: return s + " " + sp.spriteName + (sp.alpha != 1 ? " alpha " + N(sp.alpha) : "");
            case UIImageButton ib: return s + (ib.isEnabled ? " enabled" : " disabled") + " " + ib.normalSprite;
            case UIPanel p: return p.alpha != 1 ? s + " alpha " + N(p.alpha) : s;
            case AudioSource au: return s + " " + (au.clip != null ? au.clip.name : "-") + (au.isPlaying ? " playing" : " stopped") + " vol " + N(au.volume) + " pitch " + N(au.pitch);
            // The Replace takes out any " off" added above, so a disabled collider shows it once,
            // right after the name.
            case Collider co: return (co.enabled ? s : s.Replace(" off", "") + " off") + (co.isTrigger ? " trigger" : "");
            case Renderer r: return (r.enabled ? s : s + " off") + (r.sharedMaterial != null ? " " + r.sharedMaterial.name : "");
            case Rigidbody rb: return s + " vel " + V(rb.velocity);
            case Light li: return s + " " + N(li.intensity);
            case GUIText gt: return s + " \"" + gt.text + "\"";
            case ParticleEmitter pe: return s + " emission " + N(pe.minEmission) + ".." + N(pe.maxEmission);
            case ParticleSystem ps: return s + (ps.isPlaying ? " playing" : " stopped");
            // Shown only for a mesh with UVs: the UV bounding box, the width of its vertices along
            // x and the first vertex colour. A quad from Scenes.Atlas gives uv (0,0)..(1,1) size 1
            // while its UVs are unchanged.
            case MeshFilter mf when mf.sharedMesh != null && mf.sharedMesh.uv.Length > 0:
                var uv = mf.sharedMesh.uv; var vs = mf.sharedMesh.vertices; var cs = mf.sharedMesh.colors;
                return s + " " + mf.sharedMesh.name + " uv (" + N(uv.Min(u => u.x)) + "," + N(uv.Min(u => u.y)) + ")..(" + N(uv.Max(u => u.x)) + "," + N(uv.Max(u => u.y)) + ")"
                    + (vs.Length > 0 ? " size " + N(vs.Max(v => v.x) - vs.Min(v => v.x)) : "") + (cs.Length > 0 ? " color (" + N(cs[0].r) + "," + N(cs[0].g) + "," + N(cs[0].b) + ")" : "");
            case EasyButton eb: return s + (eb.isActivated ? " activated" : " deactivated");
            default: return s;
        }
    }

    /// <summary>
    /// At most two decimals, with trailing zeros dropped: 3.14159 gives "3.14" and 2 gives "2".
    /// </summary>
    static string N(float f) => f.ToString("0.##", Inv);
    static string V(Vector3 v) => "(" + N(v.x) + "," + N(v.y) + "," + N(v.z) + ")";

    /// <summary>
    /// Text for show, or null for a value to leave out: null, a destroyed object, or a type with no
    /// case here, such as Color.
    /// </summary>
    static string Val(object v)
    {
        switch (v)
        {
            case null: return null;
            case string s: return "\"" + s + "\"";
            case float f: return N(f);
            case Vector3 v3: return V(v3);
            case Vector4 v4: return "(" + N(v4.x) + "," + N(v4.y) + "," + N(v4.z) + "," + N(v4.w) + ")";
            case Vector2 v2: return "(" + N(v2.x) + "," + N(v2.y) + ")";
            // Unity's bool conversion is false for a destroyed object, so such fields print
            // nothing.
            case UnityEngine.Object u: return u ? u.name : null;
            // Arrays and lists show only their count.
            case ICollection c: return "[" + c.Count + "]";
            default: return v.GetType().IsPrimitive || v.GetType().IsEnum ? System.Convert.ToString(v, Inv) : null;
        }
    }
}

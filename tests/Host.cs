// Starts the host on a fresh engine, as a new run of `dotnet run --project example` would, and
// drives it with the host's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    public static StringWriter Out;
    static Dictionary<FieldInfo, object> statics;   // the game's static fields as a new run starts

    // A fresh player (prefs: "key<TAB>int|string<TAB>value" lines), the game's statics as at start.
    public static void Start(string scene, bool android = false, string prefs = "")
    {
        EngineHost.Reset();
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (var t in typeof(GameConfig).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
            }
        }
        else foreach (var s in statics) s.Key.SetValue(null, s.Value);
        var path = Path.GetTempFileName();
        File.WriteAllText(path, prefs);
        Environment.SetEnvironmentVariable("HELI_PREFS", path);
        Program.Setup(android);
        Out = new StringWriter();
        Program.Load(scene, Out);
    }

    // Commands separated by ';', as typed into the host; returns what they printed.
    public static string Do(string commands)
    {
        var before = Out.ToString().Length;
        foreach (var line in commands.Split(';')) Program.Exec(line.Trim(), Out);
        return Out.ToString().Substring(before);
    }

    public static GameObject Find(string path) => Program.Find(path);
    public static T Get<T>(string path) where T : Component => Program.Find(path).GetComponent<T>();
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary> Does the engine's part: builds the scene, runs frames and plays one player command at a time. </summary>
public class Host
{
    readonly Dictionary<string, string> printed = new Dictionary<string, string>();

    public Host(string saveDir)
    {
        EngineHost.Reset();
        EngineHost.SetFolders(saveDir, Path.Combine(AppContext.BaseDirectory, "Resources"));
        EngineHost.BuildScene(Scene.Build);
        EngineHost.RunFrames(30, 1f / 30);
        Console.Write(Texts(false));
    }

    public string Run(string command)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        bool all = false;
        try
        {
            string[] w = command.Trim().Split(' ', 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "click": EngineHost.Click(Find(arg)); break;
                case "press": EngineHost.PointerDown(Find(arg)); break;
                case "release": EngineHost.PointerUp(Find(arg)); break;
                case "slide":
                    int i = arg.LastIndexOf(' ');
                    Find(arg.Substring(0, i)).GetComponent<Slider>().value = float.Parse(arg.Substring(i + 1));
                    break;
                case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(arg, true)); break;
                case "wait": EngineHost.RunFrames((int)(float.Parse(arg) * 30), 1f / 30); break;
                case "show": all = true; break;
                case "quit": case "": break;
                default: Console.WriteLine("? click|press|release|slide|key|wait|show|quit"); break;
            }
            EngineHost.RunFrames(30, 1f / 30);
        }
        catch (Exception e)
        {
            Console.WriteLine("! " + e.Message);
        }
        Console.SetOut(old);
        return output + Texts(all);
    }

    // NAME[#n]: the n-th active object of that name (a copy's "(Clone)" may be left out).
    static GameObject Find(string name)
    {
        int n = 1, h = name.LastIndexOf('#');
        if (h > 0 && int.TryParse(name.Substring(h + 1), out n)) name = name.Substring(0, h);
        else n = 1;
        var go = All().Where(t => t.go.activeInHierarchy && (t.go.name == name || t.go.name == name + "(Clone)"))
            .Select(t => t.go).ElementAtOrDefault(n - 1);
        return go ?? throw new Exception("no active object " + name + "#" + n);
    }

    static IEnumerable<(GameObject go, string path)> All()
    {
        foreach (var root in EngineHost.Roots.ToList())
            foreach (var t in Walk(root.transform, root.name)) yield return t;
    }

    static IEnumerable<(GameObject, string)> Walk(Transform t, string path)
    {
        yield return (t.gameObject, path);
        // Active siblings of the same name are told apart as NAME#n, as click takes them.
        var seen = new Dictionary<string, int>();
        var kids = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
        foreach (var c in kids)
        {
            string n = c.gameObject.name;
            if (c.gameObject.activeSelf && kids.Count(k => k.gameObject.activeSelf && k.gameObject.name == n) > 1)
                n += "#" + (seen[n] = seen.GetValueOrDefault(n) + 1);
            foreach (var x in Walk(c, path + "/" + n)) yield return x;
        }
    }

    // Each shown Text whose content changed since it was last printed at that path (every non-empty one for show);
    // a path that is not shown is forgotten, so its Text prints again when it shows.
    string Texts(bool all)
    {
        var sb = new System.Text.StringBuilder();
        var shown = new HashSet<string>();
        foreach (var (go, path) in All())
        {
            var text = go.GetComponent<Text>();
            if (text == null || !text.isActiveAndEnabled) continue;
            string s = (text.text ?? "").Trim().Replace("\n", " / ");
            shown.Add(path);
            if (all ? s != "" : s != printed.GetValueOrDefault(path, "")) sb.AppendLine(path + ": " + s);
            printed[path] = s;
        }
        foreach (var k in printed.Keys.Except(shown).ToList()) printed.Remove(k);
        return sb.ToString();
    }
}

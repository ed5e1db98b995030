using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: opens the game on the stand-in and passes typed commands on to it, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GameScenes.Open(args.Length > 0 ? args[0] : "data");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs one command; false once the run should end.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "tap":
            case "press":
                GameObject target = Find(arg);
                if (target == null)
                {
                    Console.WriteLine("no such object: " + arg);
                    break;
                }
                Engine.PointerDown(target);
                Engine.Frame();
                if (words[0] == "tap")
                {
                    Engine.PointerUp();
                    Engine.Frame();
                }
                break;
            case "release":
                Engine.PointerUp();
                Engine.Frame();
                break;
            case "back":
                Engine.KeyDown(KeyCode.Escape);
                Engine.Frame();
                break;
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                Engine.Frame();
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("wait takes seconds: " + arg);
                    break;
                }
                Engine.Run(seconds);
                break;
            case "show":
                foreach (KeyValuePair<string, GameObject> root in Children(Engine.Roots).ToList())
                {
                    Show(root.Value, root.Key);
                }
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return !Engine.quitRequested;
    }

    /// <summary>
    /// The active children of an object, named as show prints them: a repeated name takes #2, #3...
    /// </summary>
    private static IEnumerable<KeyValuePair<string, GameObject>> Children(IEnumerable<GameObject> objects)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (GameObject go in objects.Where(o => o != null && o.activeSelf))
        {
            int n;
            seen.TryGetValue(go.name, out n);
            seen[go.name] = ++n;
            yield return new KeyValuePair<string, GameObject>(n == 1 ? go.name : go.name + "#" + n, go);
        }
    }

    private static IEnumerable<GameObject> ChildObjects(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            yield return go.transform.GetChild(i).gameObject;
        }
    }

    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> level = Engine.Roots.ToList();
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            found = Children(level).Where(c => c.Key == part).Select(c => c.Value).FirstOrDefault();
            if (found == null)
            {
                return null;
            }
            level = ChildObjects(found).ToList();
        }
        return found;
    }

    private static void Show(GameObject go, string path)
    {
        string line = path;
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            line += " \"" + text.text.Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            line += " [" + image.sprite.name + "]";
        }
        Button button = go.GetComponent<Button>();
        if (button != null && !button.IsInteractable())
        {
            line += " (off)";
        }
        Console.WriteLine(line);
        foreach (KeyValuePair<string, GameObject> child in Children(ChildObjects(go)).ToList())
        {
            Show(child.Value, path + "/" + child.Key);
        }
    }
}

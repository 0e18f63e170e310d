using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;

/// <summary>
/// The start program: registers the scenes, loads the first one (or the scene named as the first
/// argument) and plays them from typed commands, one a line, standing in for the screen and the touches.
/// </summary>
public static class Program
{
    static readonly Dictionary<GameObject, int> carNumbers = new Dictionary<GameObject, int>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        PlayerPrefs.Load("game-prefs.txt");
        Engine.Load(args.Length > 0 ? args[0] : "First");
        Engine.Run(0.5f, true);
        Console.WriteLine("Commands: show | wait S | click OBJECT METHOD [OBJECT2] | type OBJECT TEXT | tap N | quit");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Command(line, true)) break;
        }
    }

    /// <summary>Runs one typed command; false for quit. Unpaced frames for tests.</summary>
    public static bool Command(string line, bool paced = false)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "quit": return false;
            case null: break;
            case "show": Console.Write(Show()); break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds): Engine.Run(seconds, paced); break;
            case "click" when words.Length >= 3: Click(words[1], words[2], words.ElementAtOrDefault(3)); break;
            case "type" when words.Length >= 2 && GameObject.Find(words[1])?.GetComponent<UILabel>() is UILabel label:
                label.text = string.Join(" ", words.Skip(2));
                break;
            case "tap" when words.Length == 2 && Cars().FirstOrDefault(c => carNumbers[c].ToString() == words[1]) is GameObject car:
                Engine.Send(car, "OnMouseDown");
                Engine.Frame(Engine.FrameTime);
                break;
            default: Console.WriteLine("? " + line); break;
        }
        return true;
    }

    /// <summary>A button: calls the method on the object's script, with the second object's label or object where it takes one.</summary>
    static void Click(string target, string methodName, string argument)
    {
        var (script, method) = (GameObject.Find(target)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            .Select(s => (s, Engine.Method(s.GetType(), methodName))).FirstOrDefault(b => b.Item2?.IsPublic == true);
        if (script == null) { Console.WriteLine("? no button " + target + " " + methodName); return; }
        var parameters = method.GetParameters();
        var other = argument == null ? null : GameObject.Find(argument);
        object[] args = parameters.Length == 0 ? new object[0]
            : new object[] { parameters[0].ParameterType == typeof(GameObject) ? other : other?.GetComponents<Component>().FirstOrDefault(c => parameters[0].ParameterType.IsInstanceOfType(c)) };
        Engine.Safe(() => method.Invoke(script, args));
        Engine.Frame(Engine.FrameTime);
    }

    /// <summary>The screen: every widget in view (a panel that a tween has moved, scaled or faded away is not), the cars and the scenery.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene " + Engine.Scene + "\n");
        foreach (var o in Engine.Objects.Where(InView))
            foreach (var widget in o.GetComponents<UIWidget>().Where(w => w.enabled && w.color.a > 0))
                screen.AppendLine("  " + o.name + (widget is UILabel label ? ": " + label.text : ""));
        foreach (var car in Cars())
        {
            var driver = car.GetComponent<carController>();
            var tapped = (bool)typeof(carController).GetField("tapped", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(driver);
            screen.AppendLine($"  car {carNumbers[car]} at ({car.transform.position.x:0.0}, {car.transform.position.z:0.0}){(tapped ? " tapped" : "")}{(driver.fire.activeSelf ? " crashed" : "")}");
        }
        if (GameObject.Find("WindmillWheel") is GameObject wheel)
            screen.AppendLine($"  windmill wheel at {wheel.transform.localEulerAngles.z:0} degrees, camera yaw {GameObject.Find("Main Camera").transform.localEulerAngles.y:0.0}");
        return screen.ToString();
    }

    static bool InView(GameObject o)
    {
        for (var t = o.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || Math.Abs(t.position.x) > 1000 || Math.Abs(t.position.y) > 1000) return false;
        return o.activeInHierarchy;
    }

    /// <summary>The cars on the roads, each numbered once when first seen.</summary>
    static GameObject[] Cars()
    {
        var cars = GameObject.FindGameObjectsWithTag("car");
        foreach (var car in cars.Where(c => !carNumbers.ContainsKey(c))) carNumbers[car] = carNumbers.Count + 1;
        return cars;
    }
}

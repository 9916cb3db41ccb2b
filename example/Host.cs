// The example host: plays the engine's part for the scripts in src/ on the engine stand-in. It
// loads scene 0, runs the frames and turns typed commands into what a player's touches, the
// device and the physics would give the scripts (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;

public class Host
{
    // The bay's points that the car stands in; physics reports them every frame.
    readonly List<int> parked = new List<int>();

    public Host()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load(0);
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = words.Length > 1 ? words[1] : null;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(arg) / Engine.frameTime); i > 0; i--)
                {
                    foreach (int point in parked) Touch("ParkingNokta" + point, "OnTriggerStay", true);
                    Engine.Frame();
                }
                break;
            case "hit":
                Engine.Send(player, "OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag("TrafficCar") });
                break;
            case "hedef":
                Touch("Hedef" + arg, "OnTriggerEnter");
                break;
            case "park":
                parked.Clear();
                parked.AddRange(words.Length > 1 ? words.Skip(1).Select(int.Parse) : Enumerable.Range(0, 4));
                break;
            case "leave":
                foreach (int point in parked) Touch("ParkingNokta" + point, "OnTriggerExit");
                parked.Clear();
                break;
            case "speed":
                player.GetComponent<RCCCarControllerV2>().speed = Number(arg);
                break;
            case "press":
            case "release":
                GameObject.Find(arg).GetComponent<RCCUIController>().input = words[0] == "press" ? 1 : 0;
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(arg), 0, 0);
                break;
            case "wheel":
                TCKInput.SetAxis("steeringWheel", "Horizontal", Number(arg));
                break;
            case "show":
                if (arg == null) Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName);
                else Show(Named(arg));
                break;
            case "prefs":
                Console.Write(File.Exists(PlayerPrefs.file) ? File.ReadAllText(PlayerPrefs.file) : "");
                break;
            default:
                Click(words[0], arg);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // An object by name, or else by tag, the active one first.
    static GameObject Named(string name) =>
        Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault()
        ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("no object " + name);

    // The car's "Parking" collider enters, stays in or leaves a trigger that is in view.
    static void Touch(string trigger, string message, bool quiet = false)
    {
        GameObject target = GameObject.Find(trigger);
        if (target != null) Engine.Send(target, message, GameObject.FindGameObjectWithTag("Parking").GetComponent<Collider>());
        else if (!quiet) Console.WriteLine(trigger + " is not in view");
    }

    // "Object.Method [argument]", as a button's onClick calls a public method of the object's script.
    static void Click(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        GameObject go = Named(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method == null) continue;
            ParameterInfo[] parameters = method.GetParameters();
            Engine.Send(script, name, parameters.Length == 0 ? new object[0]
                : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        throw new ArgumentException(go.name + " has no button " + name);
    }

    // The object's active state and its components' public values.
    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " active=" + go.activeInHierarchy);
        foreach (Component c in go.components)
        {
            IEnumerable<string> values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType != typeof(UnityEngine.Object))
                .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(Color)
                    || f.FieldType == typeof(Vector3) || f.FieldType == typeof(Material))
                .Select(f => f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture));
            Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", values));
        }
    }
}

// The host's part of a run: it does what Unity's player and a person's taps would do, one command
// at a time (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one text command into the calls that the player or a tap would make. Commands that take
/// time play whole Engine frames, so nothing moves between commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// Splits at the first space only, so the argument keeps any inner spaces. A blank line gives
    /// an empty first word and does nothing, and an unknown word prints the command list.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "load":
                // LoadScene only queues the scene. The frame played next builds it, wakes its
                // scripts and runs their Start and one Update, so the next command already sees
                // the new scene.
                SceneManager.LoadScene(arg);
                Engine.Play(Engine.FrameTime);
                break;
            case "click":
                Click(arg);
                break;
            case "key":
                // Parsing ignores case and also accepts a number, so "escape" and "27" both press
                // Escape. The key is held for one frame only.
                if (Enum.TryParse(arg, true, out KeyCode key)) Engine.Press(key);
                else Console.WriteLine("no key " + arg);
                break;
            case "run":
                // Read with the invariant culture, so "0.5" is half a second everywhere.
                // Engine.Play turns it into frames of 0.02 seconds, so "run 1" plays 50 frames.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Play(seconds);
                else Console.WriteLine("no number of seconds " + arg);
                break;
            case "show":
                Show(arg);
                break;
            case "prefs":
                // The prefs come out in key order, since they are held sorted.
                foreach (var pref in PlayerPrefs.saved) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: load <Scene>, click <Button>, key <KeyCode>, run <seconds>, show [Object], prefs");
                break;
        }
    }

    // A tap: the active object of that name with an interactable Button invokes its onClick; one frame follows.
    static void Click(string name)
    {
        // Among active objects with exactly this name, the first that has a Button is taken; a
        // same-named object without one is passed over.
        var button = Active().Where(go => go.name == name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        // A missing or non-interactable button prints a message and plays no frame.
        if (button == null || !button.interactable)
        {
            Console.WriteLine("no active, interactable button " + name);
            return;
        }
        button.onClick.Invoke();
        Engine.Play(Engine.FrameTime);
    }

    // The screen: each active object with its position and what it shows; with a name, that object
    // alone with the public fields of its scripts.
    static void Show(string name)
    {
        // An empty name matches every active object; with a name, each match is printed with its
        // scripts.
        var objects = Active().Where(go => name == "" || go.name == name).ToList();
        if (objects.Count == 0) Console.WriteLine(name == "" ? "no active objects" : "no active object " + name);
        foreach (var go in objects)
        {
            Console.WriteLine(Describe(go));
            if (name == "") continue;
            foreach (var script in go.GetComponents<MonoBehaviour>())
            {
                Console.WriteLine("  " + script.GetType().Name);
                // Lists public instance fields only, inherited ones included; properties and
                // private fields are left out.
                foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    Console.WriteLine("    " + field.Name + " = " + Value(field.GetValue(script)));
            }
        }
    }

    static string Describe(GameObject go)
    {
        string line = go.name + " " + go.transform.position;
        var q = go.transform.rotation;
        // Rotation is printed only when the object is turned by more than about half a degree (|w|
        // below 0.99999); the Abs covers q and -q, which are the same turn. The clamp stops
        // rounding from pushing Asin out of its domain. Example: 90 degrees about y is q = (0,
        // 0.7071, 0, 0.7071), which gives x = 0, y = Atan2(1, 0) = 90 and z = 0.
        if (Math.Abs(q.w) < 0.99999f) line += " rotation " + new Vector3(Angle(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
            Angle(Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y))), Angle(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z))));
        var text = go.GetComponent<Text>();
        if (text != null) line += " text \"" + text.text + "\"";
        var renderer = go.GetComponent<Renderer>();
        // Prints the texture's name, or None when there is no texture.
        if (renderer != null) line += " texture " + Value(renderer.material.mainTexture);
        var audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null) line += " audio " + audio.clip.name + (audio.isPlaying ? " playing" : " not playing");
        var animation = go.GetComponent<Animation>();
        if (animation != null) line += " animation " + (animation.playingClip ?? "none");
        var button = go.GetComponent<Button>();
        if (button != null) line += button.interactable ? " button" : " button (not interactable)";
        return line;
    }

    // Euler angles in degrees, 0 to 360, as the Inspector shows them.
    static float Angle(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

    /// <summary>
    /// Turns a field value into Inspector-like text. A destroyed Unity object tests false and shows
    /// None. A list is printed item by item in brackets, and a string is not split into characters.
    /// Numbers use the invariant culture, so 1.5 never becomes "1,5".
    /// </summary>
    static string Value(object value)
    {
        if (value == null) return "None";
        if (value is UnityEngine.Object obj) return obj ? obj.name : "None";
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The order of this array decides which object Click takes when names repeat.
    /// </summary>
    static GameObject[] Active() { return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray(); }
}

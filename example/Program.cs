// The host's part, and the start: opens a scene, plays frames from the commands typed on standard
// input and prints what the screen shows as text (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Numbers are printed with "0.00" and parsed with the current culture elsewhere. Forcing
        // the invariant culture keeps a dot as the decimal separator whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // With no argument, scene 0 (the main menu) opens. An argument that is not an integer
        // makes int.Parse throw before any scene exists.
        Open(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Quitting is checked before each read. Input stops being read as soon as a frame asks to
        // quit, and the loop also stops at end of input.
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Registers the three scenes with the engine and loads one.
    /// </summary>
    public static void Open(int scene)
    {
        Host.Reset();
        // The entries are the scene-building methods themselves, stored under indexes 0 to 2. The
        // index passed to Open is handed to Host.Load.
        Host.Scenes[0] = Scenes.MainMenu;
        Host.Scenes[1] = Scenes.Level;
        Host.Scenes[2] = Scenes.TweenSamples;
        Host.Load(scene);
    }

    /// <summary>
    /// Runs one command and gives back what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, so "frames   3" gives the words "frames" and "3". An empty or
        // all-space line gives the command "", which falls through every branch and returns "".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Each branch needs an exact word count and a number that parses. Otherwise the line drops
        // to the unknown-command error, so "frames x" or "frames 1 2" prints an error quoting the
        // whole line.
        if (command == "frames" && words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            // A negative or zero count runs no frames. A frame that sets Quitting ends the run
            // early.
            for (int i = 0; i < frames && !Host.Quitting; i++)
            {
                Host.Frame();
            }
        }
        else if (command == "axis" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            Input.SetAxis(words[1], value);
        }
        else if ((command == "hold" || command == "release") && words.Length == 2)
        {
            // "hold Jump" presses the button and "release Jump" lets it go. The second argument is
            // true only for hold.
            Input.Hold(words[1], command == "hold");
        }
        else if ((command == "hover" || command == "leave" || command == "click") && words.Length == 2)
        {
            GameObject go = GameObject.Find(words[1]);
            if (go == null)
            {
                return "Error: no active object named " + words[1] + "\n";
            }
            // A fresh event carries no position. A missing handler is skipped by ?., so the
            // command then does nothing. "click" sends only OnPointerDown, with no up or click
            // event after it.
            PointerEventData pointer = new PointerEventData();
            if (command == "hover")
            {
                go.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(pointer);
            }
            else if (command == "leave")
            {
                go.GetComponent<IPointerExitHandler>()?.OnPointerExit(pointer);
            }
            else
            {
                go.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
            }
        }
        else if (command == "show" && words.Length == 1)
        {
            return Show();
        }
        else if (command != "")
        {
            return "Error: unknown command: " + line + "\n";
        }
        return "";
    }

    private static string Show()
    {
        StringBuilder text = new StringBuilder("scene " + Host.Scene + "\n");
        // activeInHierarchy leaves out objects under an inactive parent as well as inactive ones
        // themselves.
        foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy))
        {
            string path = go.name;
            // The parent chain is walked upward, and each name is put in front, so the Glow under
            // Play prints as "MainCanvas/Play/Glow".
            for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            text.Append(path + " at " + go.transform.position + " scale " + go.transform.localScale + " rotation " + go.transform.eulerAngles);
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            // A component converts to bool, so a missing or destroyed component adds nothing.
            if (sprite)
            {
                text.Append(" sprite " + sprite.color + (sprite.enabled ? "" : " hidden") + (sprite.flipX ? " flipped" : ""));
            }
            Image image = go.GetComponent<Image>();
            if (image)
            {
                text.Append(" image " + image.color + " fill " + image.fillAmount.ToString("0.00"));
            }
            Collider2D collider = go.GetComponent<Collider2D>();
            if (collider)
            {
                text.Append(" collider " + (collider.enabled ? "on" : "off"));
            }
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            if (body)
            {
                text.Append(" velocity " + body.velocity + (body.isKinematic ? " kinematic" : ""));
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator)
            {
                text.Append(" animator" + string.Concat(animator.parameters.Select(p => " " + p.Key + "=" + p.Value)));
            }
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (particles)
            {
                text.Append(" noise " + particles.noise.frequency.ToString("0.00"));
            }
            text.Append("\n");
        }
        AudioMixer mixer = Resources.Load<AudioMixer>("BGMixer");
        // A line appears only once lastSnapshots is set. The i-th weight is paired with the i-th
        // snapshot, for example "mixer to Calm x1 + Lucid x0 over 2 s".
        if (mixer != null && mixer.lastSnapshots != null)
        {
            text.Append("mixer to " + string.Join(" + ", mixer.lastSnapshots.Select((s, i) => s.name + " x" + mixer.lastWeights[i])) + " over " + mixer.lastTime + " s\n");
        }
        return text.ToString();
    }
}

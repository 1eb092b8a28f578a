using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It registers the scenes, loads the boot scene and runs
/// frames, reading the player's commands from standard input until it ends; after each command it
/// prints what the screen shows.
/// </summary>
public static class Host
{
    public static void Start(bool editor)
    {
        // Reset comes first, so a second Start begins from an empty engine with default settings.
        // LoadScene only marks the boot scene as pending, and the engine builds it at the end of a
        // frame, so this one Frame is what creates the boot objects.
        Engine.Reset();
        Application.isEditor = editor;
        Scenes.Register();
        SceneManager.LoadScene("boot");
        Engine.Frame();
    }

    /// <summary>click NAME, axis H V, or wait SECONDS.</summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsing uses the invariant culture, so "axis 0.5 -1" reads as 0.5 and -1 in any locale.
        // A missing word throws an index error and a non-number throws a format error.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault()) {
            case "click":
                // Only buttons on active objects are searched, and only enabled ones match, by
                // exact name; a button on a hidden screen reports "no button".
                Button button = Engine.Active<Button>().FirstOrDefault(b => b.enabled && b.name == words[1]);
                if (button == null) Console.WriteLine("no button " + words[1] + " on the screen");
                button?.onClick.Invoke();
                break;
            case "axis":
                ETCInput.SetAxis("Horizontal", Number(1));
                ETCInput.SetAxis("Vertical", Number(2));
                break;
            case "wait":
                // Time is rounded to whole 0.02 s frames: "wait 1" runs 50 frames.
                Engine.RunSeconds(Number(1));
                break;
            default:
                Console.WriteLine("commands: click NAME, axis H V, wait SECONDS");
                break;
        }
    }

    public static string Screen()
    {
        var buttons = Engine.Active<Button>().Where(b => b.enabled).Select(b => {
            string label = b.GetComponentInChildren<Text>()?.text;
            // The label is shown only when it differs from the object name, so "Play" shows as
            // Play, but a renamed label shows as "Play [Go]".
            return label == null || label == b.name ? b.name : b.name + " [" + label + "]";
        });
        // Texts that sit under a button are left out, because they already appear as that button's
        // label.
        var texts = Engine.Active<Text>().Where(t => t.GetComponentInParent<Button>() == null).Select(t => t.name + " \"" + t.text + "\"");
        // The index comes from the car's place in allUnit, counting null and inactive entries too,
        // so an AI keeps its number as other cars drop out.
        var cars = (App.app?.game?.allUnit ?? new Unit[0]).Select((u, i) => (u, i)).Where(c => c.u != null && c.u.gameObject.activeSelf)
            .Select(c => (c.u.isPlayer ? "player " : "ai" + c.i + " ") + c.u.transform.position);
        return string.Format(CultureInfo.InvariantCulture, "-- {0:F2}s\nbuttons: {1}\ntexts: {2}\ncars: {3}",
            Time.time, string.Join(", ", buttons), string.Join(", ", texts), string.Join(", ", cars));
    }

    static void Main(string[] args)
    {
        Start(args.Contains("--editor"));
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;) {
            if (line.Trim().Length == 0) continue;
            Command(line);
            Console.WriteLine(Screen());
        }
    }
}

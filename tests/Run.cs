using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, with saved values in a file of the tests' own, and keeps what it prints.</summary>
static class Run
{
    static StringWriter output;
    public static string Output => output.ToString();
    public static Game Game => App.app.game;
    public static UIMgr UI => App.app.ui;

    public static void Boot(bool editor = false, string prefs = null)
    {
        Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "bumper-test-prefs.txt");
        if (prefs != null) File.WriteAllText(Engine.PrefsFile, prefs);
        else File.Delete(Engine.PrefsFile);
        Console.SetOut(output = new StringWriter());
        Time.now += 10; // GameAD's static ad requests of an earlier start are over, as in a new process
        Host.Start(editor);
        Wait(0.1f);
    }

    public static void Wait(float seconds) => Engine.RunSeconds(seconds);

    public static void Play()
    {
        Host.Command("click Play");
        Wait(0.1f);
    }

    /// <summary>Drops a car into the water.</summary>
    public static void Drown(Unit unit, Unit hitBy = null)
    {
        unit.lastHitUnit = hitBy;
        unit.transform.position = new Vector3(0, -3, 0);
        Wait(0.1f);
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example with a save of its own, and reads what it shows.</summary>
public abstract class Game : IDisposable {
    readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter output = new StringWriter();

    protected Game() {
        Console.SetOut(output);
    }

    public void Dispose() {
        File.Delete(prefs);
    }

    protected void Start(params string[] saved) {
        File.WriteAllLines(prefs, saved);
        Commands.Start(prefs);
    }

    protected void Restart() {
        Commands.Start(prefs);
    }

    protected string Saved(string key) {
        return File.ReadAllLines(prefs).Select(l => l.Split('=')).Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault();
    }

    protected static void Run(params string[] lines) {
        foreach (var line in lines) {
            Commands.Run(line);
        }
    }

    /// <summary>An object by path of names, such as "Distance/Value"; active ones first.</summary>
    protected static GameObject Find(string path) {
        var names = path.Split('/');
        var found = Engine.All().Where(go => go.name == names[0]).OrderBy(go => !go.activeInHierarchy).First().transform;
        foreach (var name in names.Skip(1)) {
            found = Enumerable.Range(0, found.childCount).Select(found.GetChild).First(t => t.name == name);
        }
        return found.gameObject;
    }

    protected static bool Shown(string path) {
        return Find(path).activeInHierarchy;
    }

    protected static string Text(string path) {
        return Find(path).GetComponent<Text>().text;
    }

    protected static Transform Car() {
        return GameObject.FindGameObjectWithTag("Player_Collider").transform.root;
    }

    /// <summary>Into the city with the car at the marker of mission n.</summary>
    protected void Enter(int n, params string[] saved) {
        Start(saved.Append("LastMissionplayed=" + (n - 1)).ToArray());
        Run("tap MainMenu_to_VehicleSelec", "wait 1", "tap Play", "wait 0.1");
    }

    /// <summary>Mission n started from its marker: briefing, Go.</summary>
    protected void Begin(int n, params string[] saved) {
        Enter(n, saved);
        Run("drive mission " + n, "wait 9", "tap Go");
    }
}

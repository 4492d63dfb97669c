// The host's part: starts the game at the garage, runs frames at 30 a second of game time, and turns
// typed commands into taps, the back key and driving. The tests call these same commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every command moves game time only through Wait, in whole frames of Step seconds, so a run
/// depends on the commands typed and not on the host's clock.
/// </summary>
public static class Commands {
    /// <summary>
    /// One thirtieth of a second: Wait turns seconds into a count of these frames, and Drive moves
    /// the car 20 * Step, about 0.67 units, per frame.
    /// </summary>
    public const float Step = 1f / 30;

    /// <summary>A new start of the game with the saves kept in prefsFile.</summary>
    public static void Start(string prefsFile) {
        Engine.Reset();
        PlayerPrefs.Load(prefsFile);
        AdmobManager.instance = new AdmobManager();
        Scenes.Register();
        // Scenes.Register has just mapped this name to its builder, so the scene must be
        // registered before it is loaded.
        SceneManager.LoadScene("Garage");
        // Two frames of game time pass before the first command is read.
        Wait(2 * Step);
    }

    public static void Main(string[] args) {
        // Without an argument the saves are read from and rewritten to playerprefs.txt in the
        // working directory.
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        // The loop ends at the end of input or once the game has set Application.quit.
        while (!Application.quit && (line = Console.ReadLine()) != null) {
            try {
                // An exception from any command, including a game method run by tap or a word that
                // is not a number, is printed on one line, and the next command is still read.
                Run(line);
            }
            catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Run(string line) {
        // Empty entries are dropped, so runs of spaces count as one and a blank line gives no
        // words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest is the words after the first, joined by single spaces: "show  Main   menu" gives
        // "Main menu".
        var rest = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
        switch (words.FirstOrDefault()) {
            case null:
                break;
            case "tap":
                Tap(rest);
                break;
            // Escape is the only key handled; "key" with anything else falls through to the usage
            // line.
            case "key" when rest == "escape":
                Input.Press(KeyCode.Escape);
                Wait(Step);
                break;
            case "drive":
                Drive(rest);
                break;
            // X, Y and Z come first so that the name, from the fifth word on, may contain spaces,
            // as in "move 0 0 600 Car 1".
            case "move" when words.Length > 4:
                var to = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                // When nothing matches, Named prints it and the move is skipped.
                var go = Named(string.Join(" ", words.Skip(4)));
                if (go != null) {
                    go.transform.position = to;
                }
                break;
            case "wait" when words.Length == 2:
                Wait(Number(words[1]));
                break;
            case "show":
                // With no name the whole active Canvas tree is printed; with a name, one line
                // gives that object's state and the type names of its components.
                if (rest == "") {
                    Show(GameObject.Find("Canvas").transform, "");
                }
                else if (Named(rest) is GameObject shown) {
                    Console.WriteLine(shown.name + ": " + (shown.activeInHierarchy ? "active" : "inactive") + ", position " + shown.transform.position
                        + ", rotation " + shown.transform.eulerAngles + ", " + string.Join(", ", shown.GetComponents<Component>().Select(c => c.GetType().Name)));
                }
                break;
            default:
                Console.WriteLine("commands: tap METHOD, key escape, drive NAME, move X Y Z NAME, wait SECONDS, show [NAME]");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot on any machine; text that is not a number
    /// throws, and Main prints it.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>The active object of that name, else an inactive one, else none (said).</summary>
    static GameObject Named(string name) {
        // OrderBy sorts false before true, so active objects come first; the sort is stable, so
        // among equals the order of Engine.All is kept.
        var all = Engine.All().Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy);
        var found = all.FirstOrDefault();
        if (found == null) {
            Console.WriteLine("no object " + name);
        }
        return found;
    }

    public static void Wait(float seconds) {
        // The count is seconds / Step rounded: 1 s gives 30 frames, 0.5 s gives 15, and zero or a
        // negative time runs none.
        for (var i = 0; i < Math.Round(seconds / Step) && !Application.quit; i++) {
            Engine.Frame(Step);
        }
    }

    /// <summary>Taps the shown button wired to that public method of the scene's script, then runs one frame.</summary>
    static void Tap(string method) {
        // Only an active object whose root is named Canvas counts, so a button on a hidden panel,
        // or a same-named object elsewhere, cannot be tapped.
        var button = Engine.All().FirstOrDefault(go => go.name == method && go.activeInHierarchy && go.transform.root.name == "Canvas");
        if (button == null) {
            Console.WriteLine("no button " + method + " on the screen");
            return;
        }
        // The garage holds a Menu_handler and the game scene a canvas_handler; the method is
        // looked up on whichever is found.
        MonoBehaviour script = UnityEngine.Object.FindObjectOfType<Menu_handler>();
        if (script == null) {
            script = UnityEngine.Object.FindObjectOfType<canvas_handler>();
        }
        try {
            script.GetType().GetMethod(method).Invoke(script, null);
        }
        catch (TargetInvocationException e) {
            // Reflection wraps what the game throws; rethrowing the inner exception with its own
            // stack lets Main print the game's message instead of the wrapper's.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        // One frame runs so the scripts react to the tap before the next command.
        Wait(Step);
    }

    /// <summary>Drives the player's car toward the active object at 20 units a second while its engine runs.</summary>
    static void Drive(string name) {
        var target = GameObject.Find(name);
        if (target == null) {
            Console.WriteLine("no active object " + name);
            return;
        }
        // The player's car is the root above the object tagged Player_Collider, the tag Scenes.Car
        // gives each car's collider child.
        var car = GameObject.FindGameObjectWithTag("Player_Collider").transform.root;
        var engine = car.GetComponent<RCC_CarControllerV3>();
        var arrived = false;
        // The drive stops on arrival, when the engine is killed, when the target goes inactive,
        // when time is paused, or on quit.
        while (!arrived && engine.engineRunning && target.activeInHierarchy && Time.timeScale > 0 && !Application.quit) {
            car.LookAt(target.transform.position);
            // Each frame moves at most 20 * Step toward where the target is now, so a moving
            // target is chased; 100 units take 150 frames, 5 seconds.
            car.position = Vector3.MoveTowards(car.position, target.transform.position, 20 * Step);
            // MoveTowards lands exactly on the target once it is within one step, so this small
            // threshold is reached.
            arrived = Vector3.Distance(car.position, target.transform.position) < 1e-3f;
            Wait(Step);
        }
        Console.WriteLine("car at " + car.position + (engine.engineRunning ? "" : ", engine off"));
    }

    static void Show(Transform t, string indent) {
        // An inactive object is skipped along with everything below it.
        if (!t.gameObject.activeInHierarchy) {
            return;
        }
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        // A missing Text or Image tests false, so each part is printed only when the component
        // exists; fill shows two decimals, as in [fill 0.50].
        Console.WriteLine(indent + t.name + (text ? ": " + text.text : "") + (image ? " [fill " + image.fillAmount.ToString("0.00") + "]" : ""));
        for (var i = 0; i < t.childCount; i++) {
            // Each level adds two spaces of indent, showing the nesting.
            Show(t.GetChild(i), indent + "  ");
        }
    }
}

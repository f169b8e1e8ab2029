// The example host: it does the engine's part for the scripts in src/ on the stand-in in stubs/.
// It builds the scenes in code, plays one frame of 0.1 s for each line typed and prints what the
// scripts asked the engine to show, with the objects that moved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Words that count as held keys: each one in a line is held for that line's whole frame,
    /// wherever it stands. They match the names Input looks up, the lowercased KeyCode names plus
    /// "left" and "right" for the Horizontal axis.
    /// </summary>
    static string[] keyNames = { "left", "right", "space", "e", "r", "escape" };
    /// <summary>
    /// Last printed state of each tracked object. An object is printed only when its state differs
    /// from the one stored here, so the first frame that sees it stays silent.
    /// </summary>
    static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main()
    {
        var output = Start();
        string line;
        output.ForEach(Console.WriteLine);
        while (!output.Contains("quit") && (line = Console.ReadLine()) != null)
        {
            output = Step(line);
            output.ForEach(Console.WriteLine);
        }
    }

    // Sets the build list and loads the main menu.
    public static List<string> Start()
    {
        Engine.Reset();
        // The list order gives the build indexes: MainMenu 0, Level1 1, Level2 2.
        SceneManager.buildList = new List<string> { "MainMenu", "Level1", "Level2" };
        // Must be set before any frame runs, since a pending load calls it at the end of
        // Engine.Frame.
        Engine.buildScene = Build;
        SceneManager.LoadScene(0);
        // LoadScene only marks the load as pending; this frame of zero length carries it out
        // without advancing Time.time, and the menu scripts get Start in the first typed frame.
        return Frame(new string[0], 0);
    }

    // One line typed is one frame: the keys held in it, and contacts and clicks.
    public static List<string> Step(string line)
    {
        var said = new List<string>();
        var keys = new List<string>();
        // An empty line gives no words and so plays an idle frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (var i = 0; i < words.Length; i++)
        {
            var word = words[i];
            if (keyNames.Contains(word))
            {
                keys.Add(word);
            }
            else if (word == "enter" || word == "exit" || word == "touch" || word == "leave")
            {
                // The next word names the object whose trigger or collider is hit; with no word
                // left, the empty name finds nothing and the line reports it.
                var name = i + 1 < words.Length ? words[++i] : "";
                var x = GameObject.Find(name);
                // An optional further word names the other party, but only if such an object
                // exists; otherwise it is left for the loop, so "enter Patrol Crate" has the Crate
                // enter, while "enter Patrol space" has the Player enter and holds space.
                var y = i + 1 < words.Length ? GameObject.Find(words[i + 1]) : null;
                var who = y == null ? GameObject.Find("Player") : y;
                if (y != null)
                {
                    i++;
                }
                if (x == null || who == null)
                {
                    said.Add("no such object in the scene: " + (x == null ? name : "Player"));
                }
                else if (word == "enter" || word == "exit")
                {
                    // Only queued here; both objects get the message in the frame this line plays,
                    // after FixedUpdate and before Update.
                    Engine.Trigger(who, x, word == "enter");
                }
                else
                {
                    Engine.Touch(who, x, word == "touch");
                }
            }
            else if (word == "click" && i + 1 < words.Length)
            {
                var menu = GameObject.Find("Menu");
                // Only public instance methods declared on MainMenuBehaviour itself count, so an
                // inherited one such as Invoke cannot be clicked.
                var method = typeof(MainMenuBehaviour).GetMethod(words[++i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                var count = method == null ? 0 : method.GetParameters().Length;
                // Takes as many following words as the method has parameters, each passed as a
                // string: "click LoadLevel Level1" calls LoadLevel("Level1").
                var args = words.Skip(i + 1).Take(count).ToArray();
                // Menu exists only in the MainMenu scene, so any click in a level fails.
                if (menu == null || method == null || args.Length < count)
                {
                    said.Add("no such button here: " + string.Join(" ", words.Skip(i).Take(count + 1)));
                }
                else
                {
                    method.Invoke(menu.GetComponent<MainMenuBehaviour>(), args);
                }
                // The argument words are skipped even when the click fails, so they are not read
                // as keys.
                i += args.Length;
            }
            else
            {
                said.Add("unknown word: " + word);
            }
        }
        said.AddRange(Frame(keys, 0.1f));
        return said;
    }

    static List<string> Frame(IEnumerable<string> keys, float deltaTime)
    {
        Engine.Frame(keys, deltaTime);
        var output = Engine.log.ToList();
        Engine.log.Clear();
        foreach (var o in SceneObjects())
        {
            var body = o.GetComponent<Rigidbody2D>();
            var parent = o.transform.parent;
            var state = o.name + " at " + o.transform.position;
            // Velocity and parent are shown only for objects with a Rigidbody2D, which in these
            // scenes is the Player.
            if (body != null)
            {
                state += " velocity " + body.velocity + " parent " + (parent == null ? "none" : parent.name);
            }
            if (shown.TryGetValue(o, out var old) && old != state)
            {
                output.Add(state);
            }
            shown[o] = state;
        }
        return output;
    }

    static IEnumerable<GameObject> SceneObjects()
    {
        // Only these two objects are tracked; one missing from the scene, as in the menu, is left
        // out.
        return new[] { "Player", "Platform" }.Select(GameObject.Find).Where(o => o != null);
    }

    // The scenes, made in code with just the objects that hold the scripts.
    static void Build(string scene)
    {
        shown.Clear();
        if (scene == "MainMenu")
        {
            Make("Menu", 0, 0).AddComponent<MainMenuBehaviour>();
            Make("Music", 0, 0).AddComponent<MusicController>();
            return;
        }
        // Both levels get the camera, controller, music, Player and ground; Level2 then adds only
        // the final exit.
        Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
        Make("GameController", 0, 0).AddComponent<GameController>();
        Make("Music", 0, 0).AddComponent<MusicController>();
        var player = Make("Player", 0, 1, 0, "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        var avatar = player.AddComponent<AvatarController>();
        // Set after AddComponent, so after the script's Awake but before its Start, which runs in
        // the next frame; the platform's pos1 and pos2 below are given the same way.
        avatar.jumpSound = new AudioClip { name = "jump" };
        avatar.landSound = new AudioClip { name = "land" };
        Make("Ground", 0, 0, 0, "ground");
        if (scene == "Level2")
        {
            Make("FinalExit", 10, 1).AddComponent<Animator>().gameObject.AddComponent<FinalExitBehaviour>();
            return;
        }
        var platform = Make("Platform", 5, 2, 0, "Mground").AddComponent<BlockerBehaviour>();
        platform.pos1 = new Vector3(5, 2);
        platform.pos2 = new Vector3(9, 2);
        Make("Hazard", 3, 0).AddComponent<HazardBehaviour>();
        Make("Patrol", 12, 1).AddComponent<Animator>().gameObject.AddComponent<PatrolBehaviour>();
        // The Crate gets no script, only its tag and collider.
        Make("Crate", 11, 1, 0, "obstacle");
        var door = Make("Door", 0, -20);
        Terminal<TerminalBehaviour>(Make("Terminal", 20, 4), door);
        Terminal<AdjustedTerminalBehaviour>(Make("AdjustedTerminal", 30, 6), door);
        Terminal<USBBehaviour>(Make("USB", 40, 5), door);
        Make("Exit", 50, 1).AddComponent<Animator>().gameObject.AddComponent<ExitBehaviour>();
    }

    static GameObject Make(string name, float x, float y, float z = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        // The trigger messages pass this collider as their argument; being no MonoBehaviour, it
        // gets no Awake.
        o.AddComponent<Collider2D>();
        return o;
    }

    // The three kinds of terminal share their fields but no type.
    static void Terminal<T>(GameObject o, GameObject door) where T : Component, new()
    {
        // Added before the script, so it already exists when the script's Awake runs.
        o.AddComponent<Animator>();
        // dynamic binds doorRef and terminalUsed by name at run time, so each terminal type needs
        // public members with these names, and a missing one is only found when this line runs.
        dynamic terminal = o.AddComponent<T>();
        terminal.doorRef = door;
        terminal.terminalUsed = new AudioClip { name = "terminal" };
    }
}

// The start does the engine's part: it builds scene 0 as a saved scene would, runs frames and turns
// typed lines into touches, keys, clicks, triggers and collisions.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hosts the game from the console. The static constructor registers Scene as build index 0, Load
/// clears the objects and rebuilds them through that builder, and Main reads lines until input ends
/// or Application.Quit raises quitting. Command maps each line onto the stub's static Input lists
/// or onto SendMessage calls, then steps the engine by 0.02 s frames and tidies the input for the
/// next line. Status and Panels read the live objects back into text, and the tests call Load,
/// Command and Panels directly.
/// </summary>
public static class Program
{
    const string Help = "commands: touch X Y | release X Y | key NAME | click NAME | enter NAME | hit NAME | wait SECONDS";

    public static void Main()
    {
        var running = true;
        // Quit only flips the flag, so the loop ends after the current line has printed its
        // status.
        Application.quitting += () => running = false;
        Load();
        Console.WriteLine(Status());
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Command(line));
            }
            catch (Exception)
            {
                // A missing number, finger or object.
                Console.WriteLine(Help);
            }
        }
    }

    /// <summary>
    /// Main and the tests both touch Program first, so Scene is always at index 0 before
    /// LoadScene(0) runs.
    /// </summary>
    static Program() => SceneManager.scenes.Add(Scene);

    public static void Load()
    {
        SceneManager.LoadScene(0);
        // This frame runs Awake and Start on the new scripts and one Update, so the first status
        // line sees their set-up.
        Engine.Frame(0.02f);
    }

    // Runs one line and its frames, and returns the status line.
    public static string Command(string line)
    {
        // The count of 2 keeps spaces inside the argument: "enter Pick Up1" gives "enter" and
        // "Pick Up1".
        var words = line.Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        Vector2 Point() => new Vector2(Number(0), Number(1));
        // Invariant culture reads "0.5" the same in any locale. A missing part throws, and Main
        // answers that with Help.
        float Number(int index) => float.Parse(argument.Split(' ')[index], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "touch":
                // A new Touch has the first TouchPhase, Began.
                Input.touches.Add(new Touch { position = Point() });
                break;
            case "release":
                // Ends the newest finger still held: after "touch 0 0" and "touch 50 50", the
                // first release ends the second finger. With no finger held, the index throws.
                Input.touches[^1] = new Touch { phase = TouchPhase.Ended, position = Point() };
                break;
            case "key":
                Input.keys.Add(argument);
                break;
            case "click":
                GameObject.Find("MenuManager").SendMessage(argument);
                // Each manager runs the method only if one of its scripts has it.
                GameObject.Find("GameManager").SendMessage(argument);
                break;
            case "enter":
                // A name that no active object has makes Find return null, and the call throws.
                GameObject.Find("Ball(Clone)").SendMessage("OnTriggerEnter", GameObject.Find(argument).GetComponent<Collider>());
                break;
            case "hit":
                GameObject.Find("Putter").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(argument) });
                break;
            case "wait":
                // Frames of 0.02 s, the last one shorter: "wait 0.05" runs 0.02, 0.02 and 0.01.
                // The 0.001 margin stops float rounding from adding a tiny extra frame. This
                // return skips the input clean-up below.
                for (var left = Number(0); left > 0.001f; left -= 0.02f)
                {
                    Engine.Frame(Math.Min(left, 0.02f));
                }
                return Status();
            default:
                return Help;
        }
        // Each input command gets exactly one frame in which the scripts see it.
        Engine.Frame(0.02f);
        // A finger that went down is held still now, one that lifted is gone, and keys are let go.
        Input.touches.RemoveAll(touch => touch.phase == TouchPhase.Ended);
        Input.touches.ForEach(touch => touch.phase = TouchPhase.Stationary);
        Input.keys.Clear();
        return Status();
    }

    static void Scene()
    {
        var music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioScripts>();
        var player = Make("Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerController>().speed = 10;
        player.AddComponent<BallScript>();
        var camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 10, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().player = player;
        foreach (var name in new[] { "Pick Up", "Pick Up1" })
        {
            // Only "Pick Up" gets a tag; "Pick Up1" keeps a null tag.
            var pickUp = Make(name, name == "Pick Up" ? name : null);
            pickUp.AddComponent<Collider>();
            pickUp.AddComponent<Rotator>();
        }
        Make("Putter").AddComponent<PutterScript>();
        Make("Goal", "GoalSensor").AddComponent<Collider>();
        var ball = Make("Ball");
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<SwipeScript>();
        ball.AddComponent<TriggerScript>();
        ball.AddComponent<DataScript>();
        // An inactive template: the engine never wakes or updates its scripts, while the copy that
        // Instantiate makes is active.
        ball.SetActive(false);
        var spawn = Make("Spawn Point");
        spawn.transform.position = new Vector3(0, 0.5f, -5);
        var canvas = Make("Canvas");
        // While Canvas is inactive, Find cannot reach the panels and labels under it, so Panels
        // lists nothing.
        canvas.SetActive(false);
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.menuScreen = Make("Menu", parent: canvas);
        menu.optionScreen = Make("Options", parent: canvas);
        menu.gamePlay = Make("Gameplay", parent: canvas);
        menu.gameOver = Make("Game Over", parent: canvas);
        // Hidden in its own right, so it stays hidden even after the canvas shows.
        menu.gameOver.SetActive(false);
        var game = Make("GameManager").AddComponent<GameManager>();
        game.player = ball;
        game.playerParent = spawn;
        game.gameOverObjectScreen = menu.gameOver;
        Text Label(string name) => Make(name, parent: canvas).AddComponent<Text>();
        game.countText = Label("Score");
        game.winText = Label("Win");
        game.looseText = Label("Loose");
        game.gameOver = Label("Game Over Text");
    }

    static GameObject Make(string name, string tag = null, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Names appear in this fixed order, and only while the panel is visible through its parents.
    /// </summary>
    public static string Panels() => string.Join(", ", new[] { "Menu", "Options", "Gameplay", "Game Over" }.Where(name => GameObject.Find(name) != null));

    static string Status()
    {
        var game = GameManager.instance;
        // A missing Music or Pick Up object makes this throw.
        return $"panels: {Panels()} | {game.countText.text} | {game.winText.text} | {game.gameOver.text}"
            + $" | music: {GameObject.Find("Music").GetComponent<AudioSource>().isPlaying} | player {Body("Player")} | ball {Body("Ball(Clone)")}"
            + $" | camera {Camera.main.transform.position} | turned {GameObject.Find("Pick Up").transform.eulerAngles}"
            + $" | Pick Up1: {GameObject.Find("Pick Up1") != null} | counts {PlayerPrefs.GetInt("counts")}";
    }

    static string Body(string name)
    {
        var body = GameObject.Find(name);
        // "none" covers both a missing object and an inactive one.
        return body == null ? "none" : $"{body.transform.position} v {body.GetComponent<Rigidbody>().velocity}";
    }
}

// The host's part of Unity for sunfish-JUMP: the scenes "title" and "main", the keyboard, the contacts and the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Maps each word a command may hold down to its key code; matching is exact and
    /// case-sensitive, and any other word must be a contact written a+b.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["Left"] = KeyCode.LeftArrow,
        ["Right"] = KeyCode.RightArrow,
        ["Up"] = KeyCode.UpArrow,
        ["Down"] = KeyCode.DownArrow,
        ["Space"] = KeyCode.Space,
        ["Mouse0"] = KeyCode.Mouse0
    };

    /// <summary>
    /// Register overwrites an earlier entry, so calling Start again, as each test constructor does,
    /// just reloads a fresh title scene; both layouts must be registered before LoadScene lays out
    /// the title.
    /// </summary>
    public static void Start()
    {
        Engine.Register("title", Title);
        Engine.Register("main", Main);
        SceneManager.LoadScene("title");
    }

    static void Title()
    {
        var image = new GameObject("Image");
        image.SetActive(false);
        new GameObject("TilteGM").AddComponent<TilteGM>().Image = image;
    }

    /// <summary>
    /// Lays out the main scene by hand: sounds, labels, prefabs and spawn points for GM, markers
    /// tagged CoinPos, TPPos and TMPos, the player Neko, and one body for each kind of level piece.
    /// </summary>
    static void Main()
    {
        var gm = Make("GM").AddComponent<GM>();
        gm.gameObject.AddComponent<AudioSource>();
        gm.Clearsound = Clip("Clear");
        gm.Misssound = Clip("Miss");
        gm.GetSound = Clip("Get");
        gm.TimerSound = Clip("Timer");
        gm.CoinNum_text = Label("CoinNum_text");
        gm.Timer = Label("Timer");
        gm.StageText = Label("StageText");
        gm.FloarText = Label("FloarText");
        gm.CoinPrefab = Prefab<Coin>("Coin");
        gm.TPPrefab = Prefab<Time_Plus>("Time_P");
        gm.TMPrefab = Prefab<Time_Minus>("Time_M");
        // SponePoint0 to SponePoint9 lie 40 apart on x, so SponePoint1, where StageTests expects
        // Neko after the first clear, is at (40, 0).
        gm.SponePoint = Enumerable.Range(0, 10).Select(stage => Make("SponePoint" + stage, x: 40 * stage)).ToArray();
        for (int i = 0; i < 4; i++)
        {
            Make("CoinPos", "CoinPos", 5 + 5 * i, 4);
        }
        Make("TPPos", "TPPos", 10, 8);
        Make("TMPos", "TMPos", 20, 8);

        var neko = Body("Neko", "Player");
        neko.AddComponent<Rigidbody2D>();
        neko.AddComponent<Animator>();
        neko.AddComponent<AudioSource>();
        var player = neko.AddComponent<Player>();
        player.speed = 5;
        player.gravity = 5;
        player.jumpSpeed = 10;
        player.jumpHeight = 3;
        player.jumpLimitTime = 0.5f;
        player.kabeSpeed = 1;
        player.kabekickSpeed1 = 6;
        player.kabekickSpeed_y = 10;
        player.BaneSpeed = 12;
        player.SpeedAreaSpeed = 3;
        // Curves run linearly between their two keys, so one frame of running (0.02 s) gives the
        // dash curve 0.5 + 0.5 × 0.02 / 0.5 = 0.52, and NekoTests expects speed 5 × 0.52.
        player.dashCurve = Curve(0.5f, 1, 0.5f);
        player.jumpCurve = Curve(1, 0, 0.5f);
        player.KabekickCurve_x = Curve(1, 0, 0.35f);
        player.KabekickCurve_y = Curve(1, 0, 0.35f);
        player.JumpSound = Clip("Jump");
        player.ground = Sensor("ground");
        player.head = Sensor("head");
        player.side = Body("side").AddComponent<KabeCheck>();
        gm.Neko = neko;

        // The engine has no geometry, so these positions only keep the pieces apart; a piece
        // touches Neko or a sensor only while a command lists the pair.
        Body("Floor", "ground", 0, -1);
        Body("Wall", "Kabe", 3, 0);
        Body("Spring", "Bane", 6, -1);
        Body("DeadTile", x: 9, y: -2).AddComponent<DeadTile>();
        Body("SpeedUpArea", x: 12).AddComponent<SpeedUpArea>();
        Body("Lift", x: 15).AddComponent<Mover>();
        var elevator = Body("Elevator", x: 18).AddComponent<Mover>();
        // The Elevator's private fields make it move along y where the Lift moves along x, which
        // MoverTests checks.
        Inspect(elevator, "kadouHoukou_x", false);
        Inspect(elevator, "kadouHoukou_y", true);
    }

    // One typed line: "click Start", "click Setu", or a number of frames with the held keys and contacts.
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Cleared first so that Played, in Screen and in the tests, holds only this command's
        // sounds.
        Engine.Played.Clear();
        // TilteGM exists only while the title scene is loaded, so a click typed in main falls
        // through and fails as a frame count.
        var title = GameObject.Find("TilteGM")?.GetComponent<TilteGM>();
        if (title != null && words.Length == 2 && words[0] == "click" && (words[1] == "Start" || words[1] == "Setu"))
        {
            if (words[1] == "Start") title.OnClickS();
            else title.Setu();
            return Screen();
        }
        if (words.Length == 0 || !int.TryParse(words[0], out var frames)) return "unknown command: " + line;
        var keys = new List<KeyCode>();
        var contacts = new List<(GameObject, GameObject)>();
        // Every word is checked before Held and Contacts change, so a bad word returns with
        // nothing run; Find takes the first active object with a name, as in Neko+Coin(Clone).
        foreach (var word in words.Skip(1))
        {
            var names = word.Split('+');
            if (Keys.TryGetValue(word, out var key)) keys.Add(key);
            else if (names.Length == 2 && GameObject.Find(names[0]) is GameObject a && GameObject.Find(names[1]) is GameObject b) contacts.Add((a, b));
            else return "unknown key or object: " + word;
        }
        // Keys and contacts replace the last command's; a key listed in two commands in a row is
        // not a new press, since the engine compares with the previous frame's keys.
        Engine.Held.Clear();
        Engine.Held.UnionWith(keys);
        Engine.Contacts.Clear();
        Engine.Contacts.AddRange(contacts);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return Screen();
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// One line about the instructions on the title; otherwise the four labels, then Neko's state,
    /// both platforms and this command's sounds, with at most two decimals.
    /// </summary>
    static string Screen()
    {
        var title = GameObject.Find("TilteGM");
        if (title != null) return "instructions " + (title.GetComponent<TilteGM>().Image.activeSelf ? "shown" : "hidden");
        var neko = GameObject.Find("Neko");
        var velocity = neko.GetComponent<Rigidbody2D>().velocity;
        var animator = neko.GetComponent<Animator>();
        return $"{Text("FloarText")}  {Text("Timer")}  {Text("CoinNum_text")}  {Text("StageText")}\n"
            + $"Neko {Show(neko.transform.position)} velocity ({velocity.x:0.##}, {velocity.y:0.##}) facing {neko.transform.localScale.x}"
            + $" Run {animator.GetBool("Run")} Ground {animator.GetBool("Ground")} Kabe {animator.GetBool("Kabe")}"
            + $"  Lift {Show(GameObject.Find("Lift").transform.position)} Elevator {Show(GameObject.Find("Elevator").transform.position)}"
            + $"  played: {string.Join(" ", Engine.Played)}";
    }

    static string Show(Vector3 position) => $"({position.x:0.##}, {position.y:0.##})";

    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0) =>
        new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, 0) } };

    /// <summary>
    /// The Collider2D is what the other side of a contact receives in its trigger messages, so
    /// every object meant to touch something is made here.
    /// </summary>
    static GameObject Body(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var body = Make(name, tag, x, y);
        body.AddComponent<Collider2D>();
        return body;
    }

    // A prefab: kept outside the scene, tagged with its own name.
    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        // Tagged so clones keep the tag the tests search by; out of the scene, it runs no Start or
        // Update and Find never returns it, only clones such as Coin(Clone).
        var prefab = Body(name, name);
        prefab.AddComponent<T>();
        Engine.Scene.Remove(prefab);
        return prefab;
    }

    static groundCheck Sensor(string name)
    {
        var sensor = Body(name).AddComponent<groundCheck>();
        sensor.gameObject.AddComponent<AudioSource>();
        sensor.BaneSound = Clip("Bane");
        sensor.JumpSound = Clip("Jump");
        return sensor;
    }

    static Text Label(string name) => Make(name).AddComponent<Text>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AnimationCurve Curve(float from, float to, float seconds) => new AnimationCurve(new Keyframe(0, from), new Keyframe(seconds, to));

    // What Unity's inspector does for a script's serialized private field.
    static void Inspect(object target, string field, object value)
    {
        // A name that is not a non-public instance field of the type makes GetField return null
        // and the call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

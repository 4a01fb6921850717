// Stand-in for the Unity player, which can't be had here. No engine scene is written: it builds each
// scene's objects in code with blank placeholder art, runs the frames, and reads taps and the back key
// as typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds one scene object at a time and drives it frame by frame; a scene change or quit that a
/// script asks for during a frame is carried out only after that frame's Update and OnGUI calls
/// have finished.
/// </summary>
public class Player
{
    /// <summary>
    /// Replaced by each Load; the old object is dropped, not stopped.
    /// </summary>
    private GameObject scene;
    private AudioSource music;
    /// <summary>
    /// started is false right after Load, so the next Frame runs Start once before Update; musicOn
    /// is the last frame's result, printed by the screen command.
    /// </summary>
    private bool started, musicOn;

    public bool Quit { get; private set; }

    /// <summary>
    /// Sets a 720x1184 screen and a 0.02 s frame, loads the saved prefs before the first scene so
    /// its Start sees them, then runs one frame so Start and the first drawing happen before any
    /// command arrives.
    /// </summary>
    public Player()
    {
        Screen.width = 720;
        Screen.height = 1184;
        Time.deltaTime = 0.02f;
        PlayerPrefs.Load();
        Load("StartScene");
        Frame(false, false);
    }

    public void Run(TextReader input)
    {
        string line;
        // Stops at end of input or as soon as a frame has set Quit.
        while (!Quit && (line = input.ReadLine()) != null)
            Command(line);
    }

    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        int frames;
        if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            // GUI coordinates count y down from the top, but mousePosition counts it up from the
            // bottom: tap 360 250 becomes (360, 934) with a height of 1184, and GUI.Press turns it
            // back.
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Frame(true, false);
        }
        else if (words.Length == 1 && words[0] == "back")
            Frame(false, true);
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames))
            for (int i = 0; i < frames && !Quit; i++)
                Frame(false, false);
        else if (words.Length == 1 && words[0] == "screen")
        {
            // Runs no frame: it prints the lines that the last frame's Repaint recorded.
            foreach (string drawn in GUI.drawn)
                Console.WriteLine(drawn);
            Console.WriteLine(musicOn ? "music on" : "music muted");
        }
        else
            Console.WriteLine("commands: tap X Y (a tap, GUI coordinates from the top left), back (the back key), wait N (N frames), screen (what the last frame drew)");
    }

    private void Frame(bool tapped, bool back)
    {
        Input.tapped = tapped;
        Input.back = back;
        GUI.drawn.Clear();
        // AudioSource derives from Behaviour, not MonoBehaviour, so only the scene script and
        // PlaySound are called, in the order Load added them.
        MonoBehaviour[] scripts = scene.GetComponents<MonoBehaviour>();
        if (!started)
            Call(scripts, "Start");
        started = true;
        Call(scripts, "Update");
        // As in Unity, OnGUI runs once for each event: layout, the tap's release, then repaint.
        EventType[] events = tapped ? new[] { EventType.Layout, EventType.MouseUp, EventType.Repaint }
            : new[] { EventType.Layout, EventType.Repaint };
        foreach (EventType type in events)
        {
            Event.current.type = type;
            Call(scripts, "OnGUI");
        }
        musicOn = music.isPlaying && !music.mute;
        // Quitting is checked first, so if a frame asks for both, the player quits and the level
        // request stays pending.
        if (Application.quitting)
        {
            Application.quitting = false;
            Quit = true;
            Console.WriteLine("quit");
        }
        else if (Application.levelToLoad != null)
        {
            // The new scene's Start runs on the next frame, not this one, so its first drawing
            // appears one command later.
            Load(Application.levelToLoad);
            Application.levelToLoad = null;
        }
    }

    // Start, Update and OnGUI are private in the scripts, so they are called by name, as Unity does.
    private static void Call(MonoBehaviour[] scripts, string name)
    {
        foreach (MonoBehaviour script in scripts)
        {
            // A script without the method is skipped; the method is invoked with no arguments.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, null);
        }
    }

    // Every scene is one camera object: the scene's script, the music source, then PlaySound.
    private void Load(string name)
    {
        Console.WriteLine("scene " + name);
        scene = new GameObject();
        // Any name other than StartScene or Help builds the game scene, for example "main".
        if (name == "StartScene")
        {
            StartScene menu = scene.AddComponent<StartScene>();
            menu.imageCheck = Art("imageCheck");
            menu.imageUnCheck = Art("imageUnCheck");
            menu.imageStart = Art("imageStart");
            menu.imageOption = Art("imageOption");
            menu.imageSetting = Art("imageSetting");
            menu.imageExit = Art("imageExit");
        }
        else if (name == "Help")
            scene.AddComponent<Help>().ImageHelp = Art("ImageHelp");
        else
        {
            Main game = scene.AddComponent<Main>();
            // Fill only replaces the slots of arrays that the Main script already created, so
            // their lengths come from that script.
            Fill(game.imageAsset);
            Fill(game.iAG);
            Fill(game.imageG);
            game.ImagePlayAgain = Art("ImagePlayAgain");
            game.ImageNext = Art("ImageNext");
            game.ClipGameOver = new AudioClip { name = "gameover" };
        }
        // Added after the scene script, and PlaySound last, which fixes the order of the calls in
        // Frame.
        music = scene.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "music" };
        scene.AddComponent<PlaySound>().ClikedSound = new AudioClip { name = "click" };
        started = false;
    }

    // Blank placeholder art, named after the field it fills.
    private static Texture2D Art(string name)
    {
        // A named 1x1 texture is listed by its name on screen; textures that scripts create
        // unnamed are listed by their size instead.
        return new Texture2D(1, 1) { name = name };
    }

    private static void Fill(TextAsset[] assets)
    {
        for (int i = 0; i < assets.Length; i++)
            assets[i] = new TextAsset();
    }
}

public static class Program
{
    public static int Main()
    {
        // Returns 0 whether input ran out or the game quit.
        new Player().Run(Console.In);
        return 0;
    }
}

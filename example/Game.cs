// The host's part, played where Unity cannot run: it builds the game's two scenes from the scripts, as Unity loads
// them, and plays them from typed commands, as a phone passes the player's keys, taps, swipes and clicks.
// Art is a blank placeholder: objects have colliders and renderers, no meshes.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Length of one simulated frame in seconds; every command advances the engine in whole frames
    /// of this size.
    /// </summary>
    const float Frame = 1f / 30;

    /// <summary>
    /// Builds a new game, then runs one command per input line until input ends or the engine is
    /// told to quit.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Do(line);
    }

    // a new game from the splash scene
    public static void Start()
    {
        // Each test calls this to begin afresh; both scene builders must be registered before
        // LoadScene(0) builds the splash, since the splash later moves on to scene 1.
        Engine.Reset();
        Engine.scenes[0] = Splash;
        Engine.scenes[1] = Level;
        SceneManager.LoadScene(0);
        Engine.Frame(Frame);
    }

    public static void Do(string line)
    {
        // Only the first space splits: "tap Path Cube" gives the command tap and the argument
        // "Path Cube", so names may hold spaces; a blank line falls to the empty case.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Plays the nearest whole number of frames: for wait 1 the bound is 1 − 1/60,
                    // t runs 0, 1/30 … 29/30 and 30 frames play; wait 0.03 plays one frame, wait
                    // 0.01 none.
                    for (float t = 0; t < float.Parse(arg, CultureInfo.InvariantCulture) - Frame / 2; t += Frame)
                        Engine.Frame(Frame);
                    break;
                // Key names ignore case, so key space works; an unknown name throws
                // ArgumentException, which is reported below.
                case "key":
                    // down and up in one frame, then a frame to show what it did
                    Engine.keyDown = Engine.keyUp = Enum.Parse<KeyCode>(arg, true);
                    Engine.Frame(Frame);
                    Engine.Frame(Frame);
                    break;
                case "tap":
                    // Touches where the camera sees the object's centre, down then up over two
                    // frames; a missing or inactive object makes Find throw.
                    var point = Camera.main.WorldToScreenPoint(Find(arg).transform.position);
                    Finger(point, point);
                    break;
                case "swipe":
                    var camera = Camera.main;
                    var start = new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0);
                    // Three frames: down at the screen centre, moved 100 pixels left or right,
                    // then up at that end; any other argument throws.
                    var end = start + new Vector3(arg == "left" ? -100 : arg == "right" ? 100 : throw new ArgumentException("left or right"), 0, 0);
                    Finger(start, end, end);
                    break;
                case "click":
                    // Calls the listeners directly, with no touch, then plays one frame; an object
                    // without a Button ends in a NullReferenceException.
                    Find(arg).GetComponent<Button>().onClick.Invoke();
                    Engine.Frame(Frame);
                    break;
                case "show":
                    Show();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException)
        {
            // Only these three kinds are reported and the command loop goes on; any other
            // exception leaves Do.
            Console.WriteLine($"cannot {line}: {e.Message}");
        }
    }

    /// <summary>
    /// GameObject.Find sees active objects only, so hidden UI can be neither tapped nor clicked.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    // one finger: down at the first point, through the others, up at the last; a frame each
    static void Finger(params Vector2[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // Two points give Began then Ended; three put a Moved between them.
            var phase = i == 0 ? TouchPhase.Began : i == points.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
            Engine.touches = new[] { new Touch { phase = phase, position = points[i] } };
            Engine.Frame(Frame);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine($"{text.name}: {text.text}");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            Console.WriteLine($"{text.name}: {text.text}");
        var player = UnityEngine.Object.FindObjectsOfType<playerMove>().FirstOrDefault();
        // Unity's bool conversion is false when no player exists, as in the splash scene.
        if (player)
            Console.WriteLine($"player at {player.transform.position}, score {player.score}, gems {player.currency}");
        Console.WriteLine($"saved gems {PlayerPrefs.GetInt("GEMCOUNT")}, high score {PlayerPrefs.GetInt("HIGHSCORE")}");
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        var obj = new GameObject(name) { tag = tag };
        // Parenting first makes localPosition relative to the parent; with a null parent it is a
        // world position.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = position;
        // Deactivation comes last; callers still add components to the returned object when it is
        // inactive.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Box(string name, Vector3 size, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        var obj = Obj(name, parent, position, tag, active);
        obj.AddComponent<BoxCollider>().size = size;
        return obj;
    }

    // a kinematic body whose pieces fly apart when it breaks: the title, the menu buttons, CONTINUE
    static GameObject Breakable(string name, Vector3 position, string tag = "Untagged")
    {
        // Three kinematic pieces sit at x −0.4, 0 and 0.4; MenuTests expect a broken one to have
        // lost its kinematic flag and every child.
        var obj = Box(name, new Vector3(1.2f, 0.5f, 0.2f), null, position, tag);
        obj.AddComponent<Rigidbody>().isKinematic = true;
        for (int i = 0; i < 3; i++)
            Obj(name + " piece", obj.transform, new Vector3(0.4f * i - 0.4f, 0, 0)).AddComponent<Rigidbody>().isKinematic = true;
        return obj;
    }

    static GameObject PathCube(Vector3 position)
    {
        var cube = Box("Path Cube", new Vector3(1, 1, 1), null, position, "ColorCubes");
        cube.AddComponent<Renderer>();
        // The obstacleScript starts disabled on every cube, template and starting ones alike.
        cube.AddComponent<obstacleScript>().enabled = false;
        return cube;
    }

    static GameObject Pillar(string name, int parts)
    {
        var pillar = Box(name, new Vector3(1, 4, 1), tag: "ColorMounts");
        pillar.AddComponent<autoDestroy>();
        // With no parts the pillar renders itself; otherwise parts sit at x = i − 1, so three span
        // −1, 0 and 1.
        if (parts == 0)
            pillar.AddComponent<Renderer>();
        for (int i = 0; i < parts; i++)
            Obj(name + " part", pillar.transform, new Vector3(i - 1, 0, 0)).AddComponent<Renderer>();
        return pillar;
    }

    static T UI<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active: active).AddComponent<T>();

    static Text Label(string name, string text = "", Transform parent = null, bool active = true)
    {
        var label = UI<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Button Click(string name, Action onClick, Transform parent = null, bool active = true)
    {
        var button = UI<Button>(name, parent, active);
        button.onClick.AddListener(onClick);
        return button;
    }

    // what Unity's inspector sets on a private serialized field
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Splash()
    {
        var splash = Obj("Splash").AddComponent<splashScript>();
        splash.theText = Breakable("Title", new Vector3(0, 2, 5));
        // With a 2 s load time, MenuTests find the title broken at 2.5 s, still in scene 0, and
        // scene 1 loaded by 5.5 s.
        splash.timeToLoad = 2;
    }

    static void Level()
    {
        // Templates for the path spawner, the player's continue and the pillar spawner; all six
        // are handed to Engine.Prefab below.
        var cube = PathCube(Vector3.zero);
        var killSwitch = Box("Kill Switch", new Vector3(1, 3, 1));
        killSwitch.AddComponent<killScript>();
        var gem = Box("Gem", new Vector3(0.4f, 0.4f, 0.4f), tag: "Gems");
        gem.AddComponent<Renderer>();
        var sparkle = gem.AddComponent<coinCubeEffect>();
        (sparkle.growEffectOn, sparkle.rotationEffectOn, sparkle.rotationSpeed) = (true, true, 900);
        var continueButton = Breakable("CONTINUE", Vector3.zero);
        // Hangs 0.4 below CONTINUE; EndTests expect its x scale strictly between 0.01 and 0.99
        // while a continue is on offer.
        var timeline = Obj("TIMELINE", continueButton.transform, new Vector3(0, -0.4f, 0));
        timeline.AddComponent<Rigidbody>().isKinematic = true;
        timeline.AddComponent<timelineScript>();
        GameObject single = Pillar("Pillar", 0), mountains = Pillar("Mountains", 3);
        foreach (var prefab in new[] { cube, killSwitch, gem, continueButton, single, mountains })
            Engine.Prefab(prefab);

        // Tagged MainCamera so Camera.main finds it; its AudioSources differ only by order, and
        // tests treat index 0 as the scoring sound, 1 the gem sound and 2 the music.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        for (int i = 0; i < 3; i++)
            camera.AddComponent<AudioSource>();
        var menu = camera.AddComponent<mainMenu>();
        var follow = camera.AddComponent<camScript>();
        var touch = camera.AddComponent<touchControls>();
        // Follow and touch control stay off on the menu until a run starts.
        follow.enabled = touch.enabled = false;
        foreach (var name in new[] { "Game Over", "Score Board", "Replay Frame" })
            Obj(name, camera.transform, active: false);
        Obj("SpawnPositionForContinue", camera.transform, new Vector3(0, -1, 6), active: false);
        var continueGem = Obj("Continue Gem", camera.transform, new Vector3(1, -0.3f, 6), active: false);
        Obj("Continue Cost", continueGem.transform).AddComponent<TextMesh>();

        var score = Label("Score", active: false);
        var totalGems = Label("Total Gems");
        var pause = Click("Pause", touch.PauseGame, active: false);
        pause.gameObject.AddComponent<Image>();
        var message = Obj("Message", active: false);
        var messageText = Label("Message Text", parent: message.transform);
        Click("OK", menu.hideOK, message.transform);
        var credits = UI<RawImage>("Credits", active: false);
        Label("Credits Text", "CREDITS", credits.transform);
        Click("Close", menu.hideCredits, credits.transform);
        Click("Link", () => menu.loadAddress("https://example.com/credits"), credits.transform);
        Click("Earn", menu.showRewarded).tag = "Respawn";
        var arrow = Obj("Arrow", position: new Vector3(5.12f, 1.27f, 15), active: false);
        var bob = arrow.AddComponent<floatScript>();
        (bob.lowerLimit, bob.upperLimit, bob.speed) = (1, 1.5f, 1);

        // Tests expect the player held at (0, 0.9, 0) on the menu, since canMove starts false
        // below.
        var player = Box("Player", new Vector3(0.5f, 1, 0.5f), position: new Vector3(0, 0.9f, 0), tag: "Player");
        player.AddComponent<Rigidbody>().isKinematic = true;
        var run = player.AddComponent<playerMove>();
        player.AddComponent<destroyOnCollide>().goTag = "ColorCubes";
        Obj("Shadow", player.transform, new Vector3(0, -0.39f, 0));
        // at path level; behind the player by half a cube and half its own size, so he turns on the corner cube's line
        Box("Direction Checker", new Vector3(0.2f, 0.2f, 0.2f), player.transform, new Vector3(0, -0.9f, -0.6f)).AddComponent<checkDirection>();
        // Costs 0, 30 and 60: only the Runner starts active and unlocked, so 40 gems unlock the
        // Robot and leave 10, too few for the Ninja.
        var models = new[] { ("Runner", 0), ("Robot", 30), ("Ninja", 60) }.Select((model, i) =>
        {
            var character = Obj(model.Item1, player.transform, active: i == 0);
            character.AddComponent<Animator>();
            var locked = character.AddComponent<lockScript>();
            (locked.nameOfPrefab, locked.cost, locked.isLocked) = (model.Item1, model.Item2, model.Item2 > 0);
            return character;
        }).ToArray();
        // Rides 13 ahead at path level; the camera target below rides 5 ahead.
        var pillars = Box("Pillar Spawner", new Vector3(0.2f, 0.2f, 0.2f), player.transform, new Vector3(0, -0.9f, 13)).AddComponent<pillarSpawner>();
        (pillars.single, pillars.mountains) = (single, mountains);
        var target = Box("Camera Target", new Vector3(0.3f, 1.2f, 0.3f), player.transform, new Vector3(0, -0.9f, 5));
        target.AddComponent<targetScript>();

        // as camScript keeps it: in front of the player, looking back at him
        camera.transform.position = target.transform.position - Quaternion.Euler(0, -160, 0) * Vector3.forward * 10 + Vector3.up * 5;
        // Rotating forward by −160° about y gives (−0.342, 0, −0.940), so the offset is (3.42, 5,
        // 9.40) and the camera starts near (3.42, 5, 14.40) for the target at (0, 0, 5); LookAt
        // then aims it back at the target.
        camera.transform.LookAt(target.transform);
        // camScript's target and dampings are private, so reflection sets them.
        Set(follow, "target", target.transform);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);

        // breakEffectOn is set only for PLAY; MenuTests check that Space starts a run with PLAY
        // left whole.
        foreach (var (name, x) in new[] { ("PLAY", 0f), ("ABOUT", -1.5f), ("EXIT", 1.5f) })
            Breakable(name, new Vector3(x, 3, 2), "Menu Button").AddComponent<menu_Effects>().breakEffectOn = name == "PLAY";
        var creditCollider = Box("CreditCollider", new Vector3(4, 4, 0.1f), active: false);
        // Two units in front of the camera and turned with it, a 4 × 4 sheet across the view,
        // starting inactive.
        creditCollider.transform.position = camera.transform.TransformPoint(new Vector3(0, 0, 2));
        creditCollider.transform.rotation = camera.transform.rotation;

        var lockModel = Obj("Lock", position: new Vector3(0, 2, 0), active: false);
        // Cost View sits under Lock and the Cost TextMesh under it; MenuTests read 30 there for
        // the Robot.
        Obj("Cost", Obj("Cost View", lockModel.transform).transform).AddComponent<TextMesh>();

        (menu.scoreText, menu.totalGemsText, menu.OKText, menu.pauseButton) = (score, totalGems, messageText, pause);
        menu.unlockButton = Click("Unlock", menu.unlockCharacter);
        menu.gemIcon = UI<RawImage>("Gem Icon");
        (menu.models, menu.lockModel, menu.CreditCollider) = (models, lockModel, creditCollider);
        menu.particles = Obj("Particles", active: false);
        menu.TAPTOCHANGE = Label("Tap To Change", "TAP TO CHANGE").gameObject;
        menu.OK = message.AddComponent<RectTransform>();
        menu.Credits = credits;

        (touch.pause_Play, touch.Arrow) = (pause, arrow);
        touch.pauseEffect = UI<RawImage>("Pause Effect");
        (touch.playSprite, touch.pauseSprite) = (new Sprite { name = "play" }, new Sprite { name = "pause" });

        (run.pauseButton, run.continuePrefab, run.scoreText, run.canMove) = (pause, continueButton, score, false);
        run.scoreT = Label("End Score", active: false);
        run.highScoreT = Label("Highest", active: false);
        run.gemsT = Label("Run Gems", active: false);
        run.replayB = Click("Replay", run.RestartGame, active: false);

        Obj("AdManager").AddComponent<AdManager>();

        // Starts at z 8, over the last of the nine starting cubes laid from z 0 to 8 below.
        var spawnerObject = Obj("Path Spawner", position: new Vector3(0, 0, 8));
        var spawner = spawnerObject.AddComponent<PathCubesSpawner>();
        (spawner.cube, spawner.killSwitch, spawner.gems, spawner.Arrow) = (cube, killSwitch, gem, arrow);
        var theme = spawnerObject.AddComponent<ColorTheme>();
        (theme.pButton, run.ColorThemeObject) = (pause, theme);
        // a darker and a lighter colour for each of the six themes
        theme.colorsTheme = new[] { (0.6f, 0.1f, 0.1f), (0.9f, 0.3f, 0.3f), (0.8f, 0.4f, 0f), (1f, 0.6f, 0.2f), (0.8f, 0.7f, 0f), (1f, 0.9f, 0.3f),
            (0.1f, 0.5f, 0.1f), (0.3f, 0.8f, 0.3f), (0.1f, 0.2f, 0.6f), (0.3f, 0.5f, 0.9f), (0.1f, 0.1f, 0.1f), (0.3f, 0.3f, 0.3f) }.Select(c => new Color(c.Item1, c.Item2, c.Item3)).ToArray();
        for (int z = 0; z <= 8; z++)
            PathCube(new Vector3(0, 0, z));

        // Starts 25 behind the player's start, turned a quarter turn about y; RunTests expect it
        // past z −20 during a minute's run.
        var fog = Obj("Fog", position: new Vector3(0, 0, -25));
        fog.transform.eulerAngles = new Vector3(0, 90, 0);
        fog.AddComponent<fogBackScript>();
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// The host's part for the one scene: builds the bedroom from src/'s scripts, wired as the scene's
/// inspector wires them, and runs frames with the inputs held. Art and sound are blank placeholders.
/// </summary>
public static class Bedroom
{
    /// <summary>
    /// Build must be registered before the scene loads, because Host.Load calls the builder by
    /// name. Each call throws away the previous scene's objects, coroutines and pending destroys,
    /// and rebuilds everything.
    /// </summary>
    public static void Load()
    {
        Host.scenes["Bedroom"] = Build;
        SceneManager.LoadScene("Bedroom");
    }

    /// <summary>Holds the inputs (wheel is the mouse wheel) for seconds of game time, 50 frames a second.</summary>
    public static void Play(double seconds, params (string name, float value)[] inputs)
    {
        // Held inputs are cleared on every call, so any input not named in this step counts as
        // released. A button named in two steps in a row reports GetButtonDown only on the first
        // frame of the first step, because Input.last carries over between steps.
        Input.held.Clear();
        Input.mouseScrollDelta = new Vector2(0, 0);
        foreach (var (name, value) in inputs)
        {
            // The wheel value stays in mouseScrollDelta for every frame of the step, not just the
            // first.
            if (name == "wheel") Input.mouseScrollDelta = new Vector2(0, value);
            else Input.held[name] = value;
        }
        // The frame count is seconds times 50, with midpoints rounded to the even number: 1.5 s
        // gives 75 frames and 0.005 s gives none. Each frame adds 0.02 s times Time.timeScale to
        // Host.now, so at timeScale 0.5 a one-second step advances game time by 0.5 s.
        for (int frame = 0; frame < Math.Round(seconds * 50); frame++) Host.Frame();
    }

    /// <summary>
    /// Only objects in Host.objects are searched, so prefabs, which Host.Prefab unlists, and
    /// destroyed objects are never found. A missing name throws from First, and among duplicates
    /// the first listed wins.
    /// </summary>
    public static GameObject Find(string name) => Host.objects.First(o => o.name == name);

    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        // The position is set after parenting, so x and y are offsets from the parent. Here z is
        // always 0, which is why the camera sets its own z afterwards.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The collider has no body of its own. Host.Physics skips any pair whose nearest Rigidbody2D
    /// is the same, null included, so two bodiless solids such as the lamp and Mom never get
    /// contacts with each other.
    /// </summary>
    static GameObject Solid(GameObject go, float radius)
    {
        go.AddComponent<Collider2D>().radius = radius;
        go.AddComponent<Renderer>();
        return go;
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static T Ui<T>(string name, GameObject parent) where T : Component, new() => Make(name, 0, 0, parent).AddComponent<T>();

    static void Build()
    {
        // Host.Prefab takes this template out of the live list, so it gets no frame messages or
        // contacts and is only copied by Instantiate.
        GameObject particles = Host.Prefab(Make("Particles", 0, 0));
        particles.AddComponent<Rigidbody2D>();
        particles.AddComponent<ParticleSystem>().main.duration = 1;
        particles.AddComponent<AutoDestroyParticles>();

        // Only clones of the pillow are live, so the status line's count of Pillow-tagged objects
        // covers thrown pillows alone. Instantiate on pillowBody returns the clone's Rigidbody2D
        // found at the same component index.
        GameObject pillow = Host.Prefab(Solid(Make("Pillow", 0, 0, tag: "Pillow"), 0.5f));
        Rigidbody2D pillowBody = pillow.AddComponent<Rigidbody2D>();
        pillow.AddComponent<PillowCollision>().particles = particles;

        GameObject managers = Make("GameManager", 0, 0);
        GameManager gameManager = managers.AddComponent<GameManager>();
        MenuBehaviour menu = managers.AddComponent<MenuBehaviour>();
        // The menu starts disabled. It still gets Awake at load, but no Start or frame messages
        // until the any-key listener enables it, which also sends OnEnable.
        menu.enabled = false;

        GameObject title = Make("Title", 0, 0);
        GameObject subMenu = Make("BumperMenu", 0, 0);
        // Because the sub-menu starts inactive, its bumper images and countdown text are not woken
        // at load; SetActive(true) in the listener wakes them.
        subMenu.SetActive(false);
        AnyKeyStart anyKey = title.AddComponent<AnyKeyStart>();
        anyKey.toDO = new UnityEvent();
        // The sub-menu is shown before the menu is enabled, so it is already active when the
        // menu's OnEnable runs.
        anyKey.toDO.AddListener(() =>
        {
            title.SetActive(false);
            subMenu.SetActive(true);
            menu.enabled = true;
        });
        menu.countDown = 3;
        menu.leftBumper = Ui<Image>("LeftBumper", subMenu);
        menu.rightBumper = Ui<Image>("RightBumper", subMenu);
        menu.countDownText = Ui<Text>("CountDown", subMenu);
        menu.countDownText.text = "Hold L1 + R1";
        menu.leftBumberPressedImage = new Sprite { name = "L1 pressed" };
        menu.rightBumberPressedImage = new Sprite { name = "R1 pressed" };
        menu.leftBumberUnPressedImage = new Sprite { name = "L1" };
        menu.rightBumberUnPressedImage = new Sprite { name = "R1" };
        menu.subMenu = subMenu;

        GameObject inGameMenu = menu.inGameMenu = Make("InGameMenu", 0, 0);
        inGameMenu.SetActive(false);
        // Each score Text is a single object shared by the menu and the game manager, so writes
        // from either script appear in the status line.
        menu.player1Score = gameManager.player1Score = Ui<Text>("Score1", inGameMenu);
        menu.player2Score = gameManager.player2Score = Ui<Text>("Score2", inGameMenu);
        gameManager.player1Score.text = gameManager.player2Score.text = "0";
        Image yellow = Ui<Image>("FlipFlopYellow", inGameMenu), orange = Ui<Image>("FlipFlopOrange", inGameMenu);
        Image red = menu.flipFlopRed = Ui<Image>("FlipFlopRed", inGameMenu);
        menu.flipFlopYellow = yellow;
        gameManager.winner = Ui<Image>("Winner", inGameMenu);
        // The winner image starts inactive. The status line reads its WinnerText child only once
        // the image is enabled and active in the hierarchy.
        gameManager.winner.gameObject.SetActive(false);
        Ui<Text>("WinnerText", gameManager.winner.gameObject);

        GameObject player1 = Player("Player1", -8, "Trigger1", "Melee1", pillowBody);
        player1.AddComponent<Player1>().gameManager = gameManager;
        // GetChild(0) is the melee hitbox, which is the only child that Player makes.
        player1.transform.GetChild(0).gameObject.AddComponent<MeleeCollision1>().particles = particles;
        GameObject player2 = Player("Player2", 8, "Trigger2", "Melee2", pillowBody);
        player2.AddComponent<Player2>().gameManager = gameManager;
        player2.transform.GetChild(0).gameObject.AddComponent<MeleeCollision2>().particles = particles;

        GameObject mom = Solid(Make("Mom", 0, 8, tag: "Mom"), 0.5f);
        mom.AddComponent<AudioSource>().clip = Clip("Scold", 1);
        mom.AddComponent<NavMeshAgent>().speed = 3;
        AI ai = mom.AddComponent<AI>();
        ai.wayPoints = new[] { Make("Waypoint1", -10, 8).transform, Make("Waypoint2", 0, 11).transform, Make("Waypoint3", 10, 8).transform };
        ai.distance = 0.5f;
        ConeCastExample cone = mom.AddComponent<ConeCastExample>();
        cone.radius = 4;
        cone.depth = 4;
        cone.angle = 120;
        cone.gameManager = gameManager;
        cone.flipFlopRed = red;
        cone.flipFlopOrange = orange;
        cone.flipFlopYellow = yellow;

        gameManager.objects = Make("Objects", 0, 0);
        gameManager.brokenObjects = Make("BrokenObjects", 0, 0);
        // Each breakable is a pair of objects at one spot: an intact object under Objects and its
        // inactive pieces under BrokenObjects.
        Breakable("Lamp", 0, -6, gameManager);
        Breakable("Vase", 6, 11, gameManager);

        gameManager.player1 = player1.transform;
        gameManager.player2 = player2.transform;
        gameManager.mom = mom.transform;
        // Each SpawnPair holds three points. SpawnA's points, (-8, 0), (8, 0) and (0, 8), are
        // where Player1, Player2 and Mom start.
        gameManager.spawns = new[] { Spawns("SpawnA", -8, 0, 8, 0, 0, 8), Spawns("SpawnB", -10, -3, 10, -3, -4, 9) };

        GameObject television = Make("Television", -14, 0);
        // The television starts without a clip on its AudioSource, so isPlaying stays false until
        // one is set.
        television.AddComponent<Collider2D>().radius = 1;
        television.AddComponent<AudioSource>();
        TelevisionChannels channels = television.AddComponent<TelevisionChannels>();
        channels.channelChange = Clip("Static", 1);
        // Channel clips last 600 s, so a channel counts as playing for ten minutes of game time
        // after Play; the static clip lasts 1 s.
        channels.channels = new List<AudioClip> { Clip("News", 600), Clip("Cartoons", 600), Clip("Football", 600) };

        GameObject camera = Make("Camera", 0, 0);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraBehaviour follow = camera.AddComponent<CameraBehaviour>();
        follow.Player1 = player1;
        follow.Player2 = player2;
        camera.AddComponent<CameraZoom>().mouseWheelZoom = true;
        // The reference resolution stays at 0 by 0 unless a script sets it.
        camera.AddComponent<PixelPerfectCamera>();
    }

    static GameObject Player(string name, float x, string trigger, string melee, Rigidbody2D pillowBody)
    {
        // The tag equals the name, so the two players are told apart as Player1 and Player2.
        GameObject player = Solid(Make(name, x, 0, tag: name), 0.5f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>().clip = Clip("Ouch", 0.5f);
        Animator animator = player.AddComponent<Animator>();
        // These map trigger names to the methods that Animator.SetTrigger calls on the player's
        // scripts; other triggers only set a parameter.
        animator.events["Ranged"] = "TrowPillow";
        animator.events["Meele"] = "meleeAttack";
        Shoot shoot = player.AddComponent<Shoot>();
        shoot.bullet2D = pillowBody;
        shoot.trigger = trigger;
        shoot.melee = melee;
        shoot.isPlayer = true;
        // The hitbox sits 1 unit to the player's right and starts disabled, so it gets no contacts
        // until enabled. It shares the player's Rigidbody2D as its body, so it never touches the
        // player's own collider.
        PolygonCollider2D hitbox = Make(name + "Melee", 1, 0, player).AddComponent<PolygonCollider2D>();
        hitbox.radius = 0.75f;
        hitbox.enabled = false;
        return player;
    }

    static void Breakable(string name, float x, float y, GameManager gameManager)
    {
        // The pieces are made first and deactivated. The intact object's ItemBreak receives them,
        // and the status line lists which of each group is active.
        GameObject pieces = Solid(Make(name + "Pieces", x, y, gameManager.brokenObjects, "BrokenObject"), 1);
        pieces.SetActive(false);
        Solid(Make(name, x, y, gameManager.objects), 1).AddComponent<ItemBreak>().breakProps.Add(pieces);
    }

    static SpawnPair Spawns(string name, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        // The set sits at the origin, so each spawn's local position is also its world position.
        GameObject set = Make(name, 0, 0);
        SpawnPair spawns = set.AddComponent<SpawnPair>();
        spawns.spawn1 = Make(name + "1", x1, y1, set).transform;
        spawns.spawn2 = Make(name + "2", x2, y2, set).transform;
        spawns.spawn3 = Make(name + "3", x3, y3, set).transform;
        return spawns;
    }
}

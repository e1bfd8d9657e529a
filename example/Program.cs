// The example host, standing in for the engine's player and the game's scenes: it builds the
// first scene (MANAGER alone) and SampleScene in code, with no art, reads typed commands from
// standard input and runs the frames. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Boots the game once, then hands each line of standard input to Run until input ends or the
    /// game quits.
    /// </summary>
    public static void Main()
    {
        Boot();
        try
        {
            string line;
            // ReadLine gives null at the end of input, which ends the loop just as Engine.quit
            // does; quit is checked first, so no line is read after the game has quit.
            while (!Engine.quit && (line = Console.ReadLine()) != null) { Run(line); }
        }
        catch (Exception e)
        {
            // Any exception a command throws ends the whole run: its message is printed, the
            // process exits with code 1, and later lines are never read.
            Console.WriteLine("error: " + e.Message);
            Environment.Exit(1);
        }
    }

    /// <summary>Starts the game afresh: the first scene with MANAGER, whose first frame loads SampleScene.</summary>
    public static void Boot()
    {
        // Invariant culture makes the numbers that Look formats, such as an alpha of 0.5, print
        // with a dot whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset also clears the scene registry, so the scenes must be registered after it, not
        // before.
        Engine.Reset();
        // The first scene's builder makes a single object, MANAGER, carrying the MANAGER script.
        SceneManager.RegisterScene("Main", () => new GameObject("MANAGER").AddComponent<MANAGER>());
        SceneManager.RegisterScene("SampleScene", BuildSampleScene);
        SceneManager.LoadScene("Main");
        // Boot returns with one frame already run: 0.02 s of game time at time scale 1.
        Engine.Frame();
    }

    /// <summary>Runs typed commands, one a line, until they end or the game quits.</summary>
    public static void Run(string commands)
    {
        // Splitting on newlines lets one string carry a whole script. Each line is parsed and run
        // before the next one, so every command sees the effects of the commands before it.
        foreach (string line in commands.Split('\n'))
        {
            if (Engine.quit) { return; }
            // Words are split on spaces only, and runs of spaces collapse. Trim removes
            // surrounding whitespace, so a trailing carriage return never reaches the last word.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped, and so are lines whose first word starts with #.
            if (w.Length == 0 || w[0].StartsWith("#")) { continue; }
            Action command = Parse(w);
            // An unknown or malformed command, such as hold without a number of seconds, prints an
            // error, and the run goes on with the next line.
            if (command is null) { Console.WriteLine("error: unknown command: " + line.Trim()); } else { command(); }
        }
    }

    /// <summary>
    /// Turns the words of one line into an action, or into null when the command is unknown or its
    /// arguments are missing or unreadable; nothing runs until the caller invokes the action.
    /// </summary>
    static Action Parse(string[] w)
    {
        // Number succeeds only when word i exists and reads as a float with a dot as the decimal
        // point; on failure f is 0 and the command is rejected.
        bool Number(int i, out float f) { f = 0; return w.Length > i && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f); }
        // The second word names keys joined by +, so A+B yields two keys. A name that
        // Enum.TryParse does not match, case-sensitively, becomes KeyCode.None, which Keys
        // refuses; Keys also refuses a missing second word.
        KeyCode[] keys = w.Length > 1 ? w[1].Split('+').Select(k => Enum.TryParse(k, out KeyCode c) ? c : KeyCode.None).ToArray() : null;
        bool Keys() => keys != null && !keys.Contains(KeyCode.None);
        switch (w[0])
        {
            // wait runs frames for the given number of seconds with no keys held.
            case "wait": return Number(1, out float s) ? () => Hold(new KeyCode[0], s) : null;
            // key takes exactly one key and runs a single frame with that key both pressed and
            // held.
            case "key": return Keys() && keys.Length == 1 ? () => Frame(() => { Input.pressed.UnionWith(keys); Input.held.UnionWith(keys); }) : null;
            // hold takes one or more keys plus a number of seconds.
            case "hold": return Keys() && Number(2, out float h) ? () => Hold(keys, h) : null;
            case "interact": return () => Frame(() => Input.interactPressed = true);
            // The mouse move lasts one frame, and dx and dy are fixed when the line is parsed.
            case "mouse": return Number(1, out float dx) && Number(2, out float dy) ? () => Frame(() => Input.mouseMove = new Vector2(dx, dy)) : null;
            // look prints the screen without running a frame, so no game time passes.
            case "look": return () => Console.Write(Look());
            case "click":
                // click looks up a public method named Button_ followed by the word, matched by
                // case, and calls it on MENU.instance with no arguments, outside any frame; an
                // unknown name gives null and so the unknown-command error.
                MethodInfo button = w.Length > 1 ? typeof(MENU).GetMethod("Button_" + w[1]) : null;
                return button is null ? null : () => button.Invoke(MENU.instance, null);
            case "set":
                SETTINGS o = SETTINGS.instance;
                // invertY takes only on or off. The toggle is set first and ChangeInvertY is
                // called after it, the same order the sliders below use, so each handler runs once
                // its control already holds the new value.
                if (w.Length > 2 && w[1] == "invertY" && (w[2] == "on" || w[2] == "off")) { return () => { o.t_invertY.isOn = w[2] == "on"; o.ChangeInvertY(); }; }
                // Every other setting needs a number as its third word; an unknown setting name
                // gives null.
                if (!Number(2, out float v)) { return null; }
                return w[1] switch
                {
                    "fov" => () => { o.s_fov.value = v; o.ChangeFov(); },
                    "sensitivity" => () => { o.s_sens.value = v; o.ChangeSensitivity(); },
                    "volume" => () => { o.s_vol.value = v; o.ChangeVolume(); },
                    _ => null,
                };
            default: return null;
        }
    }

    /// <summary>
    /// Input is cleared before and after, so whatever the callback sets lasts for exactly this one
    /// engine frame and cannot leak into a later look or click.
    /// </summary>
    static void Frame(Action input)
    {
        Input.Clear();
        input();
        Engine.Frame();
        Input.Clear();
    }

    /// <summary>Runs the frames of that many seconds of game time, the keys held throughout.</summary>
    static void Hold(KeyCode[] keys, float seconds)
    {
        // The end is pulled in by 1e-4 s so that rounding in the clock cannot add a frame. From
        // Time.time 0.02, wait 1 gives an end of 1.0199 and runs 50 frames of 0.02 s at time scale
        // 1. Any number of seconds at or below 1e-4 runs no frame at all.
        double end = Time.time + seconds - 1e-4;
        // The loop also stops as soon as a frame makes the game quit.
        for (bool first = true; Time.time < end && !Engine.quit; first = false)
        {
            // The lambda runs inside Frame before the loop's step clears first, so the keys count
            // as pressed only in the first frame and as held in every frame.
            Frame(() => { Input.held.UnionWith(keys); if (first) { Input.pressed.UnionWith(keys); } });
        }
    }

    /// <summary>What the screen shows: the active UI, the object at the centre of the view, the camera.</summary>
    public static string Look()
    {
        var screen = new StringBuilder();
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            // A Text shows its text. Any other graphic shows its name and alpha, such as [FADE
            // 0.5], with an alpha of 1 printed as 1 and 0.333 as 0.33.
            screen.AppendLine(g is Text t ? t.text : $"[{g.name} {g.color.a:0.##}]");
        }
        // With no main camera, the result ends after the UI lines with the words no camera.
        if (Camera.main == null) { return screen.AppendLine("no camera").ToString(); }
        Transform cam = Camera.main.transform;
        // Only a hit within 3.5 units, straight along the camera's forward axis, counts.
        if (Physics.Raycast(new Ray(cam.position, cam.forward), out RaycastHit hit, 3.5f))
        {
            Renderer r = hit.transform.GetComponent<Renderer>();
            // The material name is added only when the hit object has a Renderer, as the objects
            // set up by Paint do.
            screen.AppendLine("looking at " + hit.transform.name + (r != null ? " (" + r.material.name + ")" : ""));
        }
        else { screen.AppendLine("looking at nothing"); }
        Vector3 e = cam.eulerAngles;
        // Yaw is rounded before the modulo, so 359.6 prints as 0, not 360. Pitch is positive when
        // looking up: an x angle of 350 prints 10, and 20 prints -20. Adding 0f turns the -0 from
        // an x of 0 into 0, so it does not print as -0.
        return screen.AppendLine($"camera {cam.position} yaw {Math.Round(e.y) % 360} pitch {(e.x > 180 ? 360 - e.x : -e.x) + 0f:0}").ToString();
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates even for
    /// children; Engine.Awaken skips inactive objects, so an object made inactive here keeps its
    /// scripts asleep.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A trigger box is tested each frame for a character controller entering or leaving it; a
    /// solid one is not.
    /// </summary>
    static GameObject Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// In this scene allowed is false only for the bed and for the gun on the table.
    /// </summary>
    static void Use(GameObject g, GameObject recipient, string message, bool allowed = true)
    {
        Interactable i = g.AddComponent<Interactable>();
        i.recipient = recipient;
        i.message = message;
        i.allowed = allowed;
    }

    /// <summary>
    /// Each call makes a new material with the given name, and that name is what Look reports for a
    /// hit.
    /// </summary>
    static Renderer Paint(GameObject g, string material)
    {
        Renderer r = g.AddComponent<Renderer>();
        r.material = new Material(material);
        return r;
    }

    /// <summary>
    /// A clip is only a name and a length in seconds, 1 by default.
    /// </summary>
    static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    static GameObject Label(Transform parent, string name, string text, bool active = true)
    {
        GameObject g = Obj(name, parent, active: active);
        g.AddComponent<Text>().text = text;
        return g;
    }

    static GameObject Picture(Transform parent, string name, bool active = true)
    {
        GameObject g = Obj(name, parent, active: active);
        g.AddComponent<Image>();
        return g;
    }

    /// <summary>
    /// The control sits on a labelled object named option_ followed by its label, so the label text
    /// shows among Look's UI lines.
    /// </summary>
    static T Control<T>(GameObject panel, string label) where T : Behaviour, new() => Label(panel.transform, "option_" + label, label).AddComponent<T>();

    /// <summary>
    /// The collider's centre is raised 0.6 above the chair's origin at height 1. The stand point is
    /// in world coordinates, so both chairs share (-1.7, 0, 1.7), which lies 2.4 units from the
    /// origin at yaw 315.
    /// </summary>
    static GameObject Chair(string name, float x, float z, GameObject standUpText)
    {
        GameObject chair = Box(Obj(name, null, x, 1, z), .8f, 1, .8f);
        chair.GetComponent<BoxCollider>().center = new Vector3(0, .6f, 0);
        Obj(name + "_standPoint", chair.transform, -1.7f, 0, 1.7f);
        chair.AddComponent<SitArea>().text_standUp = standUpText;
        Use(chair, chair, "SitDown");
        return chair;
    }

    /// <summary>
    /// SampleScene: the player starts at the origin looking along +Z (yaw 0). Each station stands
    /// 2.4 units of walking from the origin at its own yaw: fridge 0, computer 45, counter 90,
    /// bed 135, stove 180, door 225, table 270, the waiter's table chair 315.
    /// </summary>
    static void BuildSampleScene()
    {
        // Screens: the menu with its options, the HUD, and the overlays.
        GameObject menu = Obj("MENU");
        // The menu buttons are plain labels; the click command calls MENU's Button_ methods
        // directly.
        MENU menuScript = menu.AddComponent<MENU>();
        Text startText = Label(menu.transform, "button_start", "Start").GetComponent<Text>();
        Label(menu.transform, "button_options", "Options");
        Label(menu.transform, "button_exit", "Exit");
        Label(menu.transform, "button_meetMe", "Meet me");
        GameObject options = Picture(menu.transform, "optionsMenu", false);
        menuScript.optionsMenu = options;
        SETTINGS settings = Obj("SETTINGS").AddComponent<SETTINGS>();
        (settings.s_fov = Control<Slider>(options, "FOV")).value = 75;
        (settings.s_sens = Control<Slider>(options, "Sensitivity")).value = 1;
        settings.t_invertY = Control<Toggle>(options, "Invert Y");
        (settings.s_vol = Control<Slider>(options, "Volume")).value = 1;
        Label(options.transform, "button_closeOptions", "Close");

        GameObject hud = Obj("CANVAS_Player");
        CANVAS_Player canvas = hud.AddComponent<CANVAS_Player>();
        // Prefabs are never run or found, only copied, so the components added to them act only in
        // their copies.
        canvas.pref_illegal = Engine.Prefab("notice_illegal");
        canvas.pref_illegal.AddComponent<Text>().text = "You can't do that now.";
        canvas.pref_missionBrief = Engine.Prefab("missionBrief");
        canvas.pref_missionBrief.AddComponent<Text>();
        PLAYER player = Obj("PLAYER").AddComponent<PLAYER>();
        player.crosshair_normal = Picture(hud.transform, "crosshair_normal");
        player.crosshair_interact = Picture(hud.transform, "crosshair_interact", false);
        player.crosshair_illegal = Picture(hud.transform, "crosshair_illegal", false);
        player.foodIcon = Picture(hud.transform, "icon_food", false);
        player.foodIcon_chopped = Picture(hud.transform, "icon_food_chopped", false);
        player.foodIcon_cooked = Picture(hud.transform, "icon_food_cooked", false);
        player.sfx = Clip("interact", .2f);
        // One hidden stand-up label is shared by both chairs.
        GameObject standUpText = Label(hud.transform, "text_standUp", "Press Space to stand up.", false);

        GameObject fade = Obj("FADE");
        fade.AddComponent<Image>().color = Color.black;
        fade.AddComponent<FADE>();
        GameObject waiterOverlay = Obj("WAITER_OVERLAY");
        waiterOverlay.AddComponent<RawImage>().color = new Color(1, 1, 1, 0);
        waiterOverlay.AddComponent<WAITER_OVERLAY>();
        GameObject title = Picture(null, "overlay_title", false);

        Obj("SOUND").AddComponent<SOUND>();
        MUSIC music = Obj("MUSIC").AddComponent<MUSIC>();
        music.music_day0 = Obj("music_day0", music.transform);
        music.music_day1 = Obj("music_day1", music.transform, active: false);

        // The player's body.
        GameObject body = Obj("player_body");
        CharacterController cc = body.AddComponent<CharacterController>();
        body.AddComponent<PlayerController>();
        GameObject eye = Obj("player_camera", body.transform, 0, 1.6f, 0);
        // Camera.main, which Look uses, is the camera tagged MainCamera, so this eye is what Look
        // reports.
        eye.tag = "MainCamera";
        (player.playerCam = eye.AddComponent<Camera>()).fieldOfView = 75;
        player.playerT = body.transform;
        Footsteps steps = Obj("footsteps", body.transform).AddComponent<Footsteps>();
        steps.cc = cc;
        steps.footstepFxs = new[] { Clip("footstep_1", .3f), Clip("footstep_2", .3f) };
        // The origin, where player_body starts, lies inside this 4 by 3 by 4 trigger box around
        // (0, 0.5, 0).
        Box(Obj("Tutorial_MakeBreakfast", null, 0, .5f, 0), 4, 3, 4, true).AddComponent<Tutorial_MakeBreakfast>();

        // Fridge (yaw 0): the closed door faces the player; seven foods wait behind it.
        GameObject fridgeObject = Obj("fridge", null, 0, 0, 5.5f);
        fridge theFridge = fridgeObject.AddComponent<fridge>();
        fridgeObject.AddComponent<Animator>();
        GameObject door = Box(Obj("fridge_door", fridgeObject.transform, 0, 1.6f, 4.5f), 1.6f, 3, .2f);
        Paint(door, "fridge_white");
        Use(door, fridgeObject, "PlayerOpen");
        theFridge.col_door_closed = door.GetComponent<BoxCollider>();
        // The open-door collider sits beside the fridge and starts disabled, while the closed
        // door's collider starts enabled.
        theFridge.col_door_open = Box(Obj("fridge_door_open", fridgeObject.transform, -1, 1.6f, 5.4f), .2f, 3, 1.6f).GetComponent<BoxCollider>();
        theFridge.col_door_open.enabled = false;
        theFridge.sfx_open = Clip("fridge_open");
        theFridge.sfx_close = Clip("fridge_close");
        for (int i = 0; i < 7; i++)
        {
            // The seven foods sit at height 1.6, from z 5 to 5.9 in steps of 0.15, and each one is
            // its own interaction recipient.
            GameObject food = Box(Obj("food_" + i, null, 0, 1.6f, 5 + .15f * i), .6f, .6f, .1f);
            Paint(food, "food_raw");
            food.AddComponent<Food>();
            Use(food, food, "Retrieve");
        }

        // Counter (yaw 90): food put on it is chopped there.
        Counter counter = Obj("Counter", null, 4.5f, 0, 0).AddComponent<Counter>();
        Paint(counter.lookCol = Box(Obj("counter_top", counter.transform, 4.5f, 1.6f, 0), .4f, 2, 2), "counter_wood");
        counter.foodSpawn = Obj("counter_foodSpawn", counter.transform, 4, 1.6f, 0).transform;
        counter.knifeTransform = Obj("knife", counter.transform, 4.3f, 2.2f, .7f).transform;
        counter.pref_food_onCounter = Box(Engine.Prefab("food_onCounter"), .4f, .4f, .4f);
        Paint(counter.pref_food_onCounter, "food_raw");
        counter.pref_food_onCounter.AddComponent<Food>();
        // The prefab names itself as the recipient; Engine.Clone remaps fields that point inside
        // the copied tree, so each copy's Interactable targets that copy.
        Use(counter.pref_food_onCounter, counter.pref_food_onCounter, "Chop");
        counter.pref_food_chopped = Box(Engine.Prefab("food_chopped"), .4f, .4f, .4f);
        Paint(counter.pref_food_chopped, "food_chopped");
        counter.pref_food_chopped.AddComponent<Food_Chopped>().sfx = Clip("chop");
        Use(counter.pref_food_chopped, counter.pref_food_chopped, "Retrieve");

        // Stove (yaw 180): chopped food cooks there.
        Stove stove = Obj("Stove", null, 0, 0, -4.5f).AddComponent<Stove>();
        Paint(stove.lookCol = Box(Obj("stove_top", stove.transform, 0, 1.6f, -4.5f), 2, 2, .4f), "stove_steel");
        stove.foodSpawn = Obj("stove_foodSpawn", stove.transform, 0, 1.6f, -4).transform;
        stove.smokeSystem = Obj("smoke", stove.transform, 0, 2, -4).AddComponent<ParticleSystem>();
        stove.sfx_timerDing = Clip("timer_ding");
        stove.pref_food_onStove = Engine.Prefab("food_onStove");
        // The cooking food's look comes from a painted child, not from the prefab root.
        Paint(Obj("food_onStove_mesh", stove.pref_food_onStove.transform), "food_cooking");
        stove.food_cooked = Box(Engine.Prefab("food_cooked"), .4f, .4f, .4f);
        Paint(stove.food_cooked, "food_cooked");
        stove.food_cooked.AddComponent<Food_Cooked>();
        Use(stove.food_cooked, stove.food_cooked, "Retrieve");

        // Table (yaw 270): cooked food is eaten there.
        Table table = Obj("Table", null, -4.5f, 0, 0).AddComponent<Table>();
        Paint(table.lookCol = Box(Obj("table_top", table.transform, -4.5f, 1.6f, 0), .4f, 2, 2), "table_wood");
        table.foodSpawn = Obj("table_foodSpawn", table.transform, -4, 1.6f, 0).transform;
        table.food_edible = Engine.Prefab("food_edible");
        table.food_edible.AddComponent<Food_Edible>().sfx_eat = Clip("eat");
        table.food_edible.AddComponent<Animator>().AddEvent("Eat", 3);

        // Bed (yaw 135), computer (yaw 45), door (yaw 225) and the chairs.
        GameObject bed = Box(Obj("Bed", null, 3.5f, 1.6f, -3.5f), 1.6f, 1, 1.6f);
        Paint(bed, "blanket");
        bed.AddComponent<Bed>().sfx = Clip("bed");
        Use(bed, bed, "TrySleep", false);
        GameObject pc = Box(Obj("Computer", null, 3.5f, 1.6f, 3.5f), .8f, .8f, .8f);
        Computer computer = pc.AddComponent<Computer>();
        computer.websites = Enumerable.Range(0, 4).Select(i => new Material("website_" + i)).ToArray();
        // The first website doubles as the on material. The off material is read back from the
        // renderer that Paint has just set up, so Paint must come before that read.
        computer.mat_on = computer.websites[0];
        computer.screenRenderer = Paint(pc, "screen_off");
        computer.mat_off = computer.screenRenderer.material;
        computer.sfx = Clip("computer_switch");
        Use(pc, pc, "Toggle");
        GameObject houseDoor = Box(Obj("Door", null, -3.5f, 1.6f, -3.5f), 1, 2.4f, 1);
        Paint(houseDoor, "door_wood");
        houseDoor.AddComponent<Door>().sfx = Clip("door_open");
        Use(houseDoor, houseDoor, "Open");
        Chair("chair_waiterTable", -4, 4, standUpText);
        Chair("chair_side", -1.7f, 4.1f, standUpText);

        // The ending: the waiter across the chair at yaw 315, the gun between them, the credits.
        GameObject waiter = Obj("waiter_sitting", null, -3.7f, 0, 7.3f);
        waiter.AddComponent<Waiter>().headBone = Obj("waiter_head", waiter.transform, -3.7f, 1.6f, 7.3f).transform;
        Box(Obj("trigger_ending_loseFood", waiter.transform, -1.7f, .5f, 1.7f), 1.5f, 3, 1.5f, true).AddComponent<trigger_ending_loseFood>();
        // The waiter starts inactive, so its scripts and its child ending trigger stay dormant:
        // the engine neither wakes nor trigger-tests inactive objects.
        waiter.SetActive(false);
        end_actor end = Obj("end_actor").AddComponent<end_actor>();
        end.sitArea_waiter = Obj("sitArea_waiter", null, -3.7f, 1, 7.3f);
        end.gun_onTable = Box(Obj("gun_onTable", null, -3.8f, 1.6f, 5.5f), .6f, .3f, .3f);
        Paint(end.gun_onTable, "gun_metal");
        // The gun sends PickUpGun to the end_actor object rather than to itself, just as
        // trigger_shootMan sends ShootMan there.
        Use(end.gun_onTable, end.gameObject, "PickUpGun", false);
        // The gun in hand is a child of the eye, so it moves with the camera.
        end.gun_inHand = Obj("gun_inHand", eye.transform, active: false);
        end.sfx_gunCock = Clip("gun_cock");
        end.sfx_shot = Clip("shot");
        end.noise_brown = Obj("noise_brown", active: false);
        end.trigger_shootMan = Box(Obj("trigger_shootMan", null, -3.7f, 1.6f, 6.8f), .8f, .8f, .3f);
        Use(end.trigger_shootMan, end.gameObject, "ShootMan");
        end.trigger_shootMan.SetActive(false);
        end.text_takeTheShot = Label(hud.transform, "text_takeTheShot", "Take the shot.", false);
        end.noise_overlay = Picture(hud.transform, "noise_overlay", false);
        end.shot_flash = Picture(hud.transform, "shot_flash", false);
        end.player_severedHead = Obj("player_severedHead", active: false);
        end.player_severedHead.AddComponent<Rigidbody>();
        end.credits_cam = Obj("credits_cam", active: false);
        end.credits_cam.AddComponent<Camera>();
        end.credits = Label(null, "credits", "Credits", false);

        // What changes from day to day.
        DAY_MANAGER days = Obj("DAY_MANAGER").AddComponent<DAY_MANAGER>();
        days.material_noise = new Material("noise");
        days.reverbZone_nonEnd = Obj("reverbZone_nonEnd", active: false);
        // All seven days start with an empty turnToStatic array. Only days 2 and 5 are given a
        // renderer to turn, and only days 1 and 4 a postit group.
        days.days = Enumerable.Range(0, 7).Select(i => new Day { turnToStatic = new Renderer[0] }).ToArray();
        days.days[2].turnToStatic = new[] { Paint(Obj("painting", null, 0, 3.5f, 6), "painting") };
        days.days[5].turnToStatic = new[] { Paint(Obj("photo", null, 3.5f, 3.5f, 3.5f), "photo") };
        days.days[1].postitGroup = Obj("postits_day1", active: false);
        days.days[4].postitGroup = Obj("postits_day4", active: false);

        GAME game = Obj("GAME").AddComponent<GAME>();
        game.skipIntro = false;
        game.cameraStuffs_game = new[] { hud };
        game.cameraStuffs_menu = new[] { menu };
        game.startbuttonText = startText;
        game.overlay_title = title;
        game.waiter_sitting = waiter;

        // Ambience: planes pass over, and random sounds repeat.
        planeSystem planes = Obj("planeSystem").AddComponent<planeSystem>();
        planes.pref_plane = Engine.Prefab("plane");
        // Copies keep the prefab's position of (60, 40, 0) unless they are given another.
        planes.pref_plane.transform.position = new Vector3(60, 40, 0);
        planes.pref_plane.AddComponent<plane>();
        RandomSoundRepition ambience = Obj("ambience", null, 0, 3, 0).AddComponent<RandomSoundRepition>();
        // The two ambience clips last 4 and 6 seconds.
        ambience.sounds = new[] { Clip("ambience_birds", 4), Clip("ambience_traffic", 6) };
    }
}

// The game's two scenes, built in code as Unity would load them, with the objects each script looks up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Scenes
{
    /// <summary>
    /// Read only when Level runs, so it must be set before any load of level_prototype; it chooses
    /// between Timer with EndTXT and Score on the airplane.
    /// </summary>
    public static bool timeTrial;

    //a fresh game at its main menu; with timeTrial the level is flown against the clock
    public static void Start(bool timeTrial)
    {
        // Reset clears registered scenes, objects, held keys and time, so it has to come before
        // Register; the reverse order would leave Load with no scene to build.
        Host.Reset();
        Scenes.timeTrial = timeTrial;
        Host.Register("main_menu", MainMenu);
        Host.Register("level_prototype", Level);
        // Load runs MainMenu at once, so the menu's objects exist when this call returns, but
        // their scripts only start on the next Host.Frame.
        Host.Load("main_menu");
    }

    static void MainMenu()
    {
        new GameObject("IMP_Persistant").AddComponent<AppData>();
        new GameObject("IMU_Init").AddComponent<ConnectToIMU>();
        Label("DXT", new Vector3(0, -4, 10));

        //the main tablet, 10 ahead of the head; the settings tablet waits off to the right
        GameObject menu = Obj("Menu", new Vector3(0, 0, 10));
        GameObject settings = Obj("Menu_Settings", new Vector3(30, 0, 10));
        Label("sta_text", new Vector3(4, 1, 0), menu.transform).text = "IMU status";
        Label("sta_des_text", new Vector3(4, 0, 0), menu.transform).text = "Wearable connected";
        Label("bluetooth_warning", new Vector3(4, 0, 0), menu.transform).text = "Waiting for the wearable";
        // Three dots in a row at x 4, 5 and 6, one below the status texts, each built with its
        // renderer switched off.
        for (int i = 1; i <= 3; i++)
            Obj("dot_" + i, new Vector3(3 + i, -1, 0), menu.transform).AddComponent<MeshRenderer>().enabled = false;

        // The Select clip and all four buttons go to one MenuAudio on the main tablet, including
        // the back button, which sits on the settings tablet.
        MenuAudio audio = menu.AddComponent<MenuAudio>();
        audio.Select = new AudioClip { name = "Select" };
        audio.start = MenuButton("Start_Button", menu, new Vector3(0, 2, 0));
        audio.options = MenuButton("Settings_Button", menu, Vector3.zero);
        audio.exit = MenuButton("Quit_Button", menu, new Vector3(0, -2, 0));
        audio.back = MenuButton("Back_Button", settings, new Vector3(0, -2, 0));

        GameObject head = Obj("Head", Vector3.zero);
        // Tagged so that lookups of the main camera find this head.
        head.tag = "MainCamera";
        head.AddComponent<Camera>();
        //the gaze looks along its -up, which is where the head looks
        GameObject gaze = Obj("Gaze", Vector3.zero, head.transform);
        // A rotation of -90 about x maps local up (0,1,0) to (0,0,-1), so the gaze's -up points
        // along the head's +z, the way the head faces.
        gaze.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        MainMenuInterface mmi = gaze.AddComponent<MainMenuInterface>();
        mmi.selectedMaterial = new Material { name = "selected", color = new Color(1, 1, 0) };
        // Each difficulty button gets its own Material, and the same instance is handed to
        // MainMenuInterface, so changing that material changes what the button renders; the
        // buttons sit at x -4, 0 and 4 on the settings tablet.
        mmi.easyMaterial = Difficulty("Difficulty_Easy", settings, -4, new Color(0, 1, 0));
        mmi.medMaterial = Difficulty("Difficulty_Medium", settings, 0, new Color(1, 0.5f, 0));
        mmi.hardMaterial = Difficulty("Difficulty_Hard", settings, 4, new Color(1, 0, 0));
    }

    static void Level()
    {
        //the countdown canvas first, so that Timer's stop of time comes after its unpausing in each frame
        GameObject countdown = Obj("Countdown", Vector3.zero);
        Countdown cd = countdown.AddComponent<Countdown>();
        cd.countdown = countdown.AddComponent<Canvas>();
        cd.count = Obj("CountText", Vector3.zero, countdown.transform).AddComponent<Text>();

        //the wearable's reading comes first in each frame, for the airplane and its debug texts to act on
        GameObject imu = Obj("IMU", Vector3.zero);
        imu.AddComponent<IMUListener>();
        imu.AddComponent<RotationInterface>();

        //the airplane model faces backwards: PlaneController pushes it along -forward, so it flies to +z
        GameObject plane = Obj("AIRPLANE", new Vector3(0, 50, 0));
        plane.tag = "Player";
        // Turning 180 about y makes local -forward point to world +z; the plane's Rigidbody makes
        // it the collider that Host's trigger check moves against the others.
        plane.transform.localRotation = Quaternion.Euler(0, 180, 0);
        plane.AddComponent<Rigidbody>();
        // A solid box; Host raises OnTriggerEnter only when one side is a trigger, so the plane is
        // detected by the trigger boxes it enters.
        Box(plane, 4, 2, 4, false);
        plane.AddComponent<PlaneController>();
        if (timeTrial)
        {
            plane.AddComponent<Timer>();
            Label("EndTXT", new Vector3(0, 2, 5));
        }
        else
        {
            plane.AddComponent<Score>();
        }
        GameAudio sound = plane.AddComponent<GameAudio>();
        sound.ring = new AudioClip { name = "ring" };
        sound.impact = new AudioClip { name = "impact" };
        sound.rotor = new AudioClip { name = "rotor" };
        // With the parent turned 180, local z -3 lands at world (0, 50, 3), in front of the plane
        // along +z.
        Obj("Propeller", new Vector3(0, 0, -3), plane.transform).AddComponent<PropellorScript>();
        GameObject crank = Obj("Crank", new Vector3(0, -1, 0), plane.transform);
        // The pedal is a child of the crank and is given the crank as its pivot.
        Obj("Pedal", new Vector3(0, -0.5f, 0), crank.transform).AddComponent<PedalAnimation>().pivot = crank.transform;

        //the rider's head looks to +z; the quit button floats ahead to the right
        GameObject rig = Obj("CameraRig", Vector3.zero, plane.transform);
        // This 180 under the plane's own 180 cancels out, so the rig and head face world +z.
        rig.transform.localRotation = Quaternion.Euler(0, 180, 0);
        GameObject head = Obj("Head", Vector3.zero, rig.transform);
        head.tag = "MainCamera";
        head.AddComponent<Camera>();
        head.AddComponent<LookSelect>();
        // QButton and Pointer share one spot 10 right and 10 ahead, 45 degrees to the right of the
        // head's view; the pointer's renderer starts enabled.
        Box(Obj("QButton", new Vector3(10, 0, 10), rig.transform), 1, 1, 1, false);
        Obj("Pointer", new Vector3(10, 0, 10), rig.transform).AddComponent<MeshRenderer>();

        foreach (string name in new[] { "DebugTX", "DebugTX_A", "DebugTX_B", "Score", "RestartTag" }) Label(name, Vector3.zero);
        Label("StopWatch", Vector3.zero).gameObject.AddComponent<StopWatch>();
        GameObject bar = Obj("StatusBar", Vector3.zero);
        bar.AddComponent<StatusBar>();
        // Five bar segments, status_20 to status_100, in steps of 20.
        for (int n = 20; n <= 100; n += 20) Obj("status_" + n, Vector3.zero, bar.transform).AddComponent<MeshRenderer>();

        //the course, ahead along +z: a ring every 1000 from z 1000 to 5000, the multiplier at 1500, the speed boost at 5500,
        //the finish at 6000; the restart lies under it all
        GameObject ring = Host.Prefab(Obj("Ring", Vector3.zero));
        ring.tag = "Point";
        // A trigger 250 wide and high but only 4 deep, so the plane registers entering it as it
        // passes along z.
        Box(ring, 250, 250, 4, true);
        ring.AddComponent<RingData>();
        ring.AddComponent<MeshRenderer>();
        RingSpawner spawner = Obj("RingSpawner", new Vector3(0, 50, 0)).AddComponent<RingSpawner>();
        spawner.prefab = ring;
        spawner.amountOfRings = 5;
        spawner.ringRingDistance = 1000;
        spawner.xOffset = 100;
        spawner.yOffset = 20;
        // The multiplier box sits between the first ring at 1000 and the second at 2000.
        GameObject box = Obj("MultiplyBox", new Vector3(0, 50, 1500));
        box.tag = "MultiplyBox";
        Box(box, 30, 30, 4, true);
        box.AddComponent<MultiplyScore>();
        GameObject boost = Obj("SpeedBoost", new Vector3(0, 50, 5500));
        Box(boost, 30, 30, 4, true);
        boost.AddComponent<IncreaseSpeed>().speed = 50;
        GameObject finish = Obj("Finish", new Vector3(0, 50, 6000));
        finish.tag = "Finish";
        Box(finish, 60, 60, 4, true);
        finish.AddComponent<GameEnder>();
        // A grey quad 1 ahead of the head, over the view.
        Obj("fade_to_grey", new Vector3(0, 0, 1), head.transform).AddComponent<MeshRenderer>().material =
            new Material { name = "grey", color = new Color(0.5f, 0.5f, 0.5f) };
        Label("end_screen", new Vector3(0, 0, 5), head.transform);
        GameObject restart = Obj("Restart", new Vector3(0, -100, 0));
        // The restart trigger spans y -105 to -95 and 50000 either way in x and z, under the whole
        // course.
        Box(restart, 100000, 10, 100000, true);
        restart.AddComponent<RestartLevel>();

        //the canvases, their buttons wired as the scene wires them
        GameObject pauseMenu = Obj("PauseMenu", Vector3.zero);
        PauseMenu pm = pauseMenu.AddComponent<PauseMenu>();
        pm.Pause = pauseMenu.AddComponent<Canvas>();
        pm.ClassesMenu = Obj("ClassesMenu", Vector3.zero).AddComponent<Canvas>();
        // The classes canvas is switched off from the start.
        pm.ClassesMenu.enabled = false;
        // Each listener is a PauseMenu method; Host.Click calls the listeners only while the
        // button is enabled.
        pm.Resume = UIButton("Resume", pauseMenu, pm.ResumeGame);
        pm.mainMenu = UIButton("Main Menu", pauseMenu, pm.MainMenu);
        pm.Exit = UIButton("Exit", pauseMenu, pm.ExitGame);
        pm.Classes = UIButton("Classes", pauseMenu, pm.Class);
        // Passing null as the canvas leaves the Pause button at the root, apart from the pause
        // canvas.
        UIButton("Pause", null, pm.Paus);
        GameObject difficulties = Obj("Difficulties", Vector3.zero);
        Difficulties d = difficulties.AddComponent<Difficulties>();
        d.menu = difficulties.AddComponent<Canvas>();
        d.easy = UIButton("Easy", difficulties, d.Easy);
        d.medium = UIButton("Medium", difficulties, d.Medium);
        d.hard = UIButton("Hard", difficulties, d.Hard);

        //the canyon: block prefabs named as CanyonGenerator's fields, and the scene's own canyon blocks, far to the side
        CanyonGenerator generator = Obj("CanyonGenerator", Vector3.zero).AddComponent<CanyonGenerator>();
        // Reflection fills every public Transform field of CanyonGenerator with a prefab named
        // after the field, so adding a Transform field to that class adds a prefab here with no
        // change to this builder.
        foreach (FieldInfo f in typeof(CanyonGenerator).GetFields().Where(f => f.FieldType == typeof(Transform)))
            f.SetValue(generator, Host.Prefab(Obj(f.Name, Vector3.zero)).transform);
        for (int i = 1; i <= 2; i++)
        {
            // i = 1 and 2 put the blocks at x -6000 and -12000, far from the course; both are
            // tagged canyon and are triggers.
            GameObject block = Obj("canyon_block_" + i, new Vector3(-6000 * i, -30, 0));
            block.tag = "canyon";
            Box(block, 120, 60, 120, true);
        }
        GenerateCanyon canyon = Obj("GenerateCanyon", Vector3.zero).AddComponent<GenerateCanyon>();
        // Starts empty, so GenerateCanyon has a list to add its rings to.
        canyon.root_rings_ref = new List<GameObject>();
        canyon.start_ring_prefab = Host.Prefab(Obj("StartRing", new Vector3(0, 20, 0)));

        // At x -1000 with terrainX 2000, the terrain's width runs from x -1000 to 1000 around the
        // course.
        GameObject terrain = Obj("Terrain", new Vector3(-1000, -200, 0));
        terrain.AddComponent<Terrain>().terrainData = new TerrainData { heightmapWidth = 33, heightmapHeight = 33 };
        RandomizeHeights heights = terrain.AddComponent<RandomizeHeights>();
        heights.LowestHillHeight = 2;
        heights.HighestHillHeight = 10;
        heights.terrainX = 2000;
        heights.terrainY = 100;
        heights.terrainZ = 10000;
        Obj("Scaler", Vector3.zero).AddComponent<Scaler>();
    }

    static GameObject Obj(string name, Vector3 localPosition, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // The parent is set before localPosition, so the position is relative to the parent; with
        // a null parent it is a world position.
        g.transform.parent = parent;
        g.transform.localPosition = localPosition;
        return g;
    }

    static TextMesh Label(string name, Vector3 localPosition, Transform parent = null)
    {
        GameObject g = Obj(name, localPosition, parent);
        g.AddComponent<MeshRenderer>();
        // The TextMesh is returned so that callers can set its text in the same expression.
        return g.AddComponent<TextMesh>();
    }

    static void Box(GameObject g, float x, float y, float z, bool trigger)
    {
        Collider c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        // Host's Overlap compares the boxes' min and max on all three axes, and trigger decides
        // whether an overlap sends OnTriggerEnter.
        c.isTrigger = trigger;
    }

    static Button MenuButton(string name, GameObject tablet, Vector3 localPosition)
    {
        GameObject g = Obj(name, localPosition, tablet.transform);
        g.AddComponent<MeshRenderer>();
        Box(g, 3, 1.5f, 0.5f, false);
        // The solid 3 by 1.5 by 0.5 box gives the gaze something to hit.
        return g.AddComponent<Button>();
    }

    static Material Difficulty(string name, GameObject tablet, float x, Color color)
    {
        Material own = new Material { name = name, color = color };
        MenuButton(name, tablet, new Vector3(x, 0, 0)).GetComponent<MeshRenderer>().material = own;
        return own;
    }

    static Button UIButton(string name, GameObject canvas, Action onClick)
    {
        // The null-conditional lets a null canvas leave the button unparented.
        Button b = Obj(name, Vector3.zero, canvas?.transform).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }
}

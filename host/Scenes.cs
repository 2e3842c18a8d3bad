// The start's scene builders: each lays what the engine's scene file held for the scripts in
// src/ (objects with their names, tags and layers, inspector fields, buttons wired to the scripts'
// public methods, blank art), and no game rule.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static void AddAll()
    {
        // All four era names share one builder, so their Drive scenes hold the same objects.
        foreach (var era in new[] { "Drive", "Drive_50", "Drive_WW", "Drive_2015" })
        {
            StandIn.AddScene(era, Drive);
        }
        StandIn.AddScene("Menu", Menu);
        StandIn.AddScene("Look", Look);
        StandIn.AddScene("Intro", Intro);
    }

    static void Intro()
    {
        Obj("IntroManager").AddComponent<IntroManager>();
        Obj("Global").AddComponent<Global>();
    }

    static void Menu()
    {
        var car = Obj("DeLorean");
        // The camera sits at (0, 3, -10), and its drag script is given the car as target and MinY
        // 1.
        var drag = MainCamera(0, 3, -10).AddComponent<DragRotateSlowDown>();
        drag.target = car;
        drag.MinY = 1;
        var canvas = Obj("Canvas");
        var menu = Obj("MenuController").AddComponent<MenuController>();
        menu.score80 = Label("Score80", canvas);
        menu.score50 = Label("Score50", canvas);
        menu.scoreWW = Label("ScoreWW", canvas);
        menu.score2015 = Label("Score2015", canvas);
        // One AudioSource holds the click clip. The sound action built from it is passed ahead of
        // each menu button's own action, so that listener is registered first on every button.
        var click = Obj("GUIAudio").AddComponent<AudioSource>();
        click.clip = Art<AudioClip>("click");
        var gui = click.gameObject.AddComponent<GUIAudio>();
        Obj("SceneFader").AddComponent<SceneFader>();
        var eras = Obj("MyButtons").AddComponent<MyButtons>();
        Action sound = () => gui.playClip(click.clip);
        Button("LookButton", canvas, sound, menu.UstawLook);
        Button("DriveButton", canvas, sound, menu.UstawDrive);
        Button("ScoresButton", canvas, sound, menu.Scores);
        Button("Drive80Button", canvas, sound, eras.Drive80);
        Button("Drive50Button", canvas, sound, eras.Drive50);
        Button("DriveWWButton", canvas, sound, eras.DriveWW);
        Button("Drive2015Button", canvas, sound, eras.Drive2015);
    }

    static void Look()
    {
        var car = Obj("DeLorean");
        car.AddComponent<ObrotObiektu>();
        var orbit = MainCamera(0, 3, -10).AddComponent<MyMouseOrbit>();
        orbit.target = car.transform;
        var look = Obj("LookController").AddComponent<LookController>();
        car.AddComponent<AudioSource>();
        var main = car.AddComponent<Main>();
        main.dzwieki = new[] { Art<AudioClip>("silnik_start"), Art<AudioClip>("silnik_praca"), Art<AudioClip>("migawka") };
        main.lampyPrzod = Art<Material>("lampy_przod");
        main.karoseria = Obj("Karoseria", car).AddComponent<MeshRenderer>();
        // The setter keeps these three as given, with lampyPrzod at index 1. The first read of
        // materials replaces them with copies named like "lampy_przod (Instance)", so from then on
        // main.lampyPrzod and the renderer's slot are different objects.
        main.karoseria.materials = new[] { Art<Material>("lakier"), main.lampyPrzod, Art<Material>("szyby") };
        main.akcTyl = Obj("AkcTyl", car).AddComponent<MeshRenderer>();
        main.lampyObj = Obj("Lampy", car);
        main.lampaLewa = Obj("LampaLewa", car);
        main.lampaPrawa = Obj("LampaPrawa", car);
        main.dym = Obj("Dym", car);
        // Dym starts inactive, so Find and Show skip it until a script enables it.
        main.dym.SetActive(false);
        main.drzwiLewe = Door("DrzwiLewe", car);
        main.drzwiPrawe = Door("DrzwiPrawe", car);
        main.gameGUI = Obj("GameGUI");
        // Unlike the menu's buttons, these have no click sound; each is wired straight to one
        // public method of Main or LookController.
        Button("Silnik", main.gameGUI, main.Silnik);
        Button("Swiatla", main.gameGUI, main.Swiatla);
        Button("LeweDrzwi", main.gameGUI, main.LeweDrzwi);
        Button("PraweDrzwi", main.gameGUI, main.PraweDrzwi);
        Button("Zrzut", main.gameGUI, main.Zrzut);
        Button("GoMenu", main.gameGUI, look.GoMenu);
        Button("GoDrive", main.gameGUI, look.GoDrive);
        // The orbit script takes its choice as the strings "yes" and "no".
        Button("ObrotTak", main.gameGUI, () => orbit.SetRotation("yes"));
        Button("ObrotNie", main.gameGUI, () => orbit.SetRotation("no"));
        StandIn.AddBehaviour(Obj("Kierowca", car).AddComponent<Animator>(), new RandomAnimBehaviour());
        Obj("Obrotnica", null, 0, -1, 0).AddComponent<RotateObject>();
    }

    /// <summary>
    /// Each door gets an Animator, an AudioSource holding the "drzwi" clip, and a Drzwi script,
    /// which is returned for Main's fields.
    /// </summary>
    static Drzwi Door(string name, GameObject car)
    {
        var door = Obj(name, car);
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>().clip = Art<AudioClip>("drzwi");
        return door.AddComponent<Drzwi>();
    }

    /// <summary>One builder for the four eras; the scene's build index tells DriveController which.</summary>
    static void Drive()
    {
        // The car starts at (1.66, 0.75, 0) on layer 10, while the prefabs below are put on layer
        // 11.
        var car = Obj("DeLorean", null, 1.66f, 0.75f, 0);
        car.layer = 10;
        var rb = car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1, 4);
        var body = Obj("Karoseria", car);
        body.AddComponent<MeshRenderer>();
        // RuchKaroserii on the body is handed the car's Rigidbody, since the body has none of its
        // own.
        body.AddComponent<RuchKaroserii>().rb = rb;
        var focus = Obj("CameraFocusPoint", car, 0, 1, 0);
        // The car holds two AudioSources. This first one, with the "jazda" clip, is the one
        // GetComponent<AudioSource>() on the car returns; the second carries the event sounds
        // shared by TransformController and CarCollisions.
        var engine = car.AddComponent<AudioSource>();
        engine.clip = Art<AudioClip>("jazda");
        var events = car.AddComponent<AudioSource>();
        var steering = car.AddComponent<TransformController>();
        steering.hSpeed = 12;
        steering.siatka = body;
        steering.jazda = engine.clip;
        steering.pisk = Art<AudioClip>("pisk");
        // These three fields are set through reflection with only NonPublic instance lookup. A
        // misspelled or public field name makes GetField return null, and the scene build then
        // throws NullReferenceException.
        Set(steering, "myAudio", engine);
        Set(steering, "audioZdarzenia", events);
        Set(steering, "przeskok", Art<AudioClip>("przeskok"));
        var hits = car.AddComponent<CarCollisions>();
        hits.myAudio = events;
        hits.powerUpAudio = Art<AudioClip>("powerup");
        hits.crashAudio = Art<AudioClip>("crash");
        hits.barrelAudio = Art<AudioClip>("beczka");

        // This camera sits at (0, 5, -10) and follows the focus point, which lies one unit above
        // the car at (1.66, 1.75, 0).
        var cam = MainCamera(0, 5, -10);
        cam.AddComponent<AudioSource>().clip = Art<AudioClip>("grzmot");
        cam.AddComponent<Grzmot>();
        cam.AddComponent<MyFollow>().target = focus.transform;

        var spawner = Obj("SpawnerCollector");
        spawner.AddComponent<SpawnerCollector>().car = car;
        // SpawnerCollector sits at the origin, so the spawner trigger lies at z 80 and the
        // collector at z -60. Each is a 14 by 2 by 2 trigger box with a Rigidbody.
        var ahead = Trigger(Obj("TorSpawner", spawner, 0, 0.75f, 80), 14, 2, 2);
        ahead.AddComponent<Rigidbody>();
        ahead.AddComponent<TorSpawner>().carObject = car;
        var behind = Trigger(Obj("TorCollector", spawner, 0, 0.75f, -60), 14, 2, 2);
        behind.AddComponent<Rigidbody>();
        behind.AddComponent<TorCollector>();
        behind.AddComponent<CarCollector>();

        var prefs = Obj("LevelPrefs").AddComponent<LevelPrefs>();
        prefs.tory = new GameObject[6];
        for (int i = 0; i < prefs.tory.Length; i++)
        {
            // Sections 0 to 3 start active at z 20, 70, 120 and 170; being 50 long, they cover z
            // -5 to 195 without gaps. Sections 4 and 5 start inactive at z -200.
            var section = Obj("Tor" + i, null, 0, 0, i < 4 ? 20 + 50 * i : -200);
            section.tag = "Tor";
            section.AddComponent<SekcjaToru>();
            section.AddComponent<BoxCollider>().size = new Vector3(16, 1, 50);
            section.SetActive(i < 4);
            prefs.tory[i] = section;
        }
        // The two barrels at x -0.8 and 0.8 are built under the inactive prefab, so they are
        // inactive in the hierarchy along with it.
        var barrels = Trigger(Prefab("Beczki", "Przeszkadzajka"), 3.2f, 1.5f, 1.5f);
        foreach (float x in new[] { -0.8f, 0.8f })
        {
            var barrel = Obj("Beczka", barrels, x, 0, 0);
            barrel.tag = "Beczka";
            barrel.layer = 11;
            barrel.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 1);
            barrel.AddComponent<AutoDestroy>();
        }
        var traffic = Prefab("Garbus", "Przeszkadzajka");
        traffic.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.5f, 4);
        // Freezing x and y position and all rotation leaves this Rigidbody free to move only along
        // z.
        traffic.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        traffic.AddComponent<VW>();
        var rock = Prefab("Kamien", "Przeszkadzajka");
        rock.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 2);
        rock.AddComponent<Obstacle>();
        prefs.obstacles = new[] { barrels, traffic, rock };
        prefs.powerUp = Trigger(Prefab("PowerUp", "PowerUp"), 1.5f, 1.5f, 1.5f);
        // The power-up goes back to layer 0 after Prefab put it on 11.
        prefs.powerUp.layer = 0;
        prefs.powerUp.AddComponent<RotateObject>();
        prefs.obstacleSpan = 50;
        prefs.powerUpSpan = 30;
        prefs.neededPowerUps = 3;

        var canvas = Obj("Canvas");
        var drive = Obj("DriveController").AddComponent<DriveController>();
        drive.carObject = car;
        drive.testMode = true;
        drive.speedLabel = Label("SpeedLabel", canvas);
        drive.timeLabel = Label("TimeLabel", canvas);
        drive.powerLabel = Label("PowerLabel", canvas);
        drive.powerIcon = Obj("PowerIcon", canvas).AddComponent<Image>();
        drive.icon = Art<Sprite>("power");
        drive.startPanel = Panel("StartPanel", canvas);
        drive.gameOverPanel = Panel("GameOverPanel", canvas);
        drive.trailLewy = Obj("TrailLewy").AddComponent<ParticleSystem>().gameObject;
        drive.trailPrawy = Obj("TrailPrawy").AddComponent<ParticleSystem>().gameObject;
        drive.blyskawice = Obj("Blyskawice");
        drive.blyskawice.SetActive(false);
        var restart = drive.gameObject.AddComponent<UtilRestart>();
        // The steering buttons call LewoDown and PrawoDown on click, with no click sound.
        Button("Lewo", canvas, steering.LewoDown);
        Button("Prawo", canvas, steering.PrawoDown);
        Button("Reklama", canvas, drive.FullScreenAd);
        Button("Restart", drive.gameOverPanel, drive.GoRestart);
        Button("Menu", drive.gameOverPanel, drive.GoMenu);
        Button("RestartEry", drive.gameOverPanel, restart.Restart);
        // Button returns the Button it built, so the continue button's object also gets a
        // UnityAdsButton.
        Button("ContinueButton", drive.gameOverPanel, drive.WatchVideo).gameObject.AddComponent<UnityAdsButton>();
        Obj("FPSDisplay").AddComponent<FPSDisplay>();
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        // The offset is added to the parent's position only, and the parent is set before the
        // position, so the child keeps this world position. For example, CameraFocusPoint under
        // the car at (1.66, 0.75, 0) lands at (1.66, 1.75, 0).
        g.transform.position = (parent?.transform.position ?? default) + new Vector3(x, y, z);
        return g;
    }

    static GameObject MainCamera(float x, float y, float z)
    {
        var cam = Obj("Main Camera", null, x, y, z);
        // The MainCamera tag lets Camera.main find this camera, and SceneFader reaches the Fading
        // added here through Camera.main.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Fading>().fadeOutTexture = Art<Texture2D>("fade");
        return cam;
    }

    /// <summary>A prefab: kept inactive, for the scripts to copy.</summary>
    static GameObject Prefab(string name, string tag)
    {
        var g = Obj(name);
        g.tag = tag;
        g.layer = 11;
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Returns the object it was given, so a trigger box can be added inside another builder call.
    /// </summary>
    static GameObject Trigger(GameObject g, float x, float y, float z)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = true;
        return g;
    }

    static GameObject Panel(string name, GameObject canvas)
    {
        var panel = Obj(name, canvas);
        panel.AddComponent<Animator>();
        // Each panel gets an Animator and a Text child named after it, such as "StartPanelText".
        Label(name + "Text", panel);
        return panel;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static Button Button(string name, GameObject parent, params Action[] listeners)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        // With no listeners, the button is still built, with an empty onClick.
        foreach (var listener in listeners)
        {
            button.onClick.AddListener(listener);
        }
        return button;
    }

    /// <summary>
    /// Makes a blank object of the requested type that carries only the given name, which is what
    /// the stubs print when it plays or shows.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>Sets an inspector field, private ones too, as the engine's scene loader does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}

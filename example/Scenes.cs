// The scenes of the example host, built as the game's Unity scenes hold them: the objects and the
// inspector values that the scripts read, with blank placeholder art. The tests build theirs here.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
    /// <summary>
    /// Name of the scene last passed to Load. It is set even when Load fails, and it is kept apart
    /// from Application.loadedLevelName so that Step can tell when a frame has changed the latter.
    /// </summary>
    public static string current;
    // The parts of the Field scene that the host drives.
    public static Gun gun;
    /// <summary>
    /// Load does not reset these fields, and only Field assigns them, so outside Field they still
    /// refer to the last Field scene that was built.
    /// </summary>
    public static Status enemy;
    public static WalkCollider feet;
    public static Collider water;

    /// Leaves the scene on show and builds the named one; false for a scene not built here.
    public static bool Load(string name) {
        // Clear sends OnDestroy to the old scene's awoken scripts and drops its pending Invokes,
        // coroutines, loads and Destroys, so none of them can run in the new scene.
        Engine.Clear();
        // Both names are set before the switch, so an unknown name leaves them equal and Step will
        // not try that load again on the next frame.
        current = Application.loadedLevelName = name;
        switch (name) {
            case "Menu": Menu(); break;
            case "MenuLoadLevel": MenuLoadLevel(); break;
            case "GetWeapon": GetWeapon(); break;
            case "Field": Field(); break;
            default:
                // The objects are already cleared, so an unknown name leaves an empty scene.
                Debug.Log("scene " + name + " is not built here");
                return false;
        }
        Debug.Log("scene " + name);
        return true;
    }

    /// Runs one frame; a scene that it loaded replaces this one and runs its first frame.
    public static void Step() {
        Engine.Frame();
        // Engine.Frame sets Application.loadedLevelName when an async load reaches progress 1. If
        // the name then differs from current, the new scene is built and its first frame runs in
        // the same call. If Load fails, current equals the new name, so there is no further
        // recursion.
        if (Application.loadedLevelName != current && Load(Application.loadedLevelName)) Step();
    }

    /// Runs frames for that many seconds of game time.
    public static void Wait(float seconds) {
        // Each Step adds fixedDeltaTime times timeScale to Time.time, so the frame count is
        // seconds divided by that step, rounded up. A value of zero or less runs no frames.
        float end = Time.time + seconds;
        while (Time.time < end) Step();
    }

    /// Clicks the middle of the nth button (from 1) drawn in the last frame: the next frame takes
    /// it, and the one after draws what it led to.
    public static void Click(int n) {
        // GUI.drawn is refilled by each frame's OnGUI, so buttons are counted in draw order from
        // 1, matching Show's numbering. An n outside that range makes the list indexer throw, and
        // Main prints the exception.
        Rect r = GUI.drawn.FindAll(d => d.kind == "button")[n - 1].rect;
        // Frame clears GUI.clicked after OnGUI, so the click lasts exactly one frame.
        Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
        Step();
        Step();
    }

    static void Menu() {
        MainMenu menu = MenuObject<MainMenu>("MainMenu");
        menu.musicOnText = Art("musicOn");
        menu.musicOfText = Art("musicOff");
        menu.texQuit = Art("quit");
        menu.BG = Art("BG");
        menu.soundPop = Art("soundPop");
        menu.mySkin = Skin(9);
        menu.buttonClick = Sound("click");
        menu.androidPlugin = Plugin();
    }

    static void MenuLoadLevel() {
        LevelMenu menu = MenuObject<LevelMenu>("LevelMenu");
        menu.startBG = Art("startBG");
        menu.TitleImg = Art("title");
        menu.musicOnText = Art("musicOn");
        menu.musicoffText = Art("musicOff");
        menu.dialogBg = Art("dialogBg");
        menu.bg = Art("bg");
        menu.LevelLocked = Art("locked");
        menu.skins = Skin(31);
        menu.buttonClick = Sound("click");
        menu.androidPlugin = Plugin();
        menu.ExitText = "Do you want to exit?";
        menu.levels = new List<LevelMenu.Levels>();
        // Builds three levels named Level1 to Level3. Load builds none of these names, so choosing
        // one ends in its default case.
        for (int i = 1; i <= 3; i++) {
            menu.levels.Add(new LevelMenu.Levels { sceneNameToLoad = "Level" + i, missionObjective = "Mission " + i + ": clear the camp", levelTexture = Art("level" + i), levelBackground = Art("levelBg"), PlayBackground = Art("playBg") });
        }
        menu.halimanu = Make("halimanu", "Untagged", null);
        menu.halimanu.AddComponent<Animator>();
        // Frame sends Start, and then Update, only to enabled behaviours, so this script stays
        // idle until something enables it.
        menu.halimanu.AddComponent<WalkHandle>().enabled = false;
        menu.ManuFire = Make("ManuFire", "Untagged", null);
        menu.planTexture = Make("planTexture", "Untagged", null);
        menu.planTexture.AddComponent<Renderer>();
        // The MainCamera tag is what lets Camera.main find this camera.
        Make("Main Camera", "MainCamera", null).AddComponent<Camera>().orthographicSize = 5;
    }

    static void GetWeapon() {
        GetWeapon shop = MenuObject<GetWeapon>("GetWeapon");
        shop.bg = Art("bg");
        shop.lockedTexture = Art("locked");
        shop.skins = Skin(6);
        shop.buttonClick = Sound("click");
        shop.androidPlugin = Plugin();
        // Leaving pointsToPurchase unset makes it 0. The last weapon leaves availableToPurchase
        // false.
        shop.weaponDetail = new List<Weapon> {
            new Weapon { gunIndex = 0, name = "Ak-47", imageName = "m21", availableToPurchase = true },
            new Weapon { gunIndex = 1, name = "M4", imageName = "m4", availableToPurchase = true, pointsToPurchase = 150 },
            new Weapon { gunIndex = 2, name = "Sniper", imageName = "sniper", availableToPurchase = true, pointsToPurchase = 400 },
            new Weapon { gunIndex = 3, name = "Rocket", imageName = "rpg", pointsToPurchase = 1000 }
        };
    }

    static void Field() {
        GameObject player = Make("Player", "Player", null);
        FPSController controller = player.AddComponent<FPSController>();
        controller.motor.controller = player.AddComponent<CharacterController>();
        // The gun is parented under this camera, so it follows the view. This is the only
        // MainCamera-tagged object in Field, so Camera.main returns its Camera.
        GameObject view = Make("Camera", "MainCamera", player.transform);
        view.transform.localPosition = new Vector3(0, 1.6f, 0);

        GameObject g = Make("Gun", "Untagged", view.transform);
        g.transform.localPosition = new Vector3(0.2f, -0.2f, 0.5f);
        g.AddComponent<AudioSource>();
        Animation poses = g.AddComponent<Animation>();
        // Advance moves normalizedTime by deltaTime times speed over length, so each 0.5-second
        // pose stops after half a second of game time.
        foreach (string pose in new string[] { "Idle", "Shoot", "Reload", "Bolt" }) poses.AddClip(Clip(pose, 0.5f), pose);
        gun = g.AddComponent<Gun>();
        gun.NormalCamera = view.AddComponent<Camera>();
        gun.ZoomFOVLists = new float[] { 40, 20 };
        // The bullet and shell objects are not made through Make, so they are not put in
        // Engine.objects here and the frame loop never calls their scripts.
        gun.Bullets = new GameObject("Bullet");
        AS_Bullet bullet = gun.Bullets.AddComponent<AS_Bullet>();
        bullet.Damage = 25;
        bullet.HitForce = 100;
        gun.Shell = new GameObject("Shell");
        gun.Shell.AddComponent<Rigidbody>();
        gun.ShellSpawn = Make("ShellSpawn", "Untagged", g.transform).transform;
        gun.Flash = Make("Flash", "Untagged", g.transform);
        // The muzzle flash starts with both its renderer and its light off.
        gun.Flash.AddComponent<Renderer>().enabled = false;
        gun.Flash.AddComponent<Light>().enabled = false;
        gun.CrosshairImg = Art("crosshair");
        gun.CrosshairZoom = Art("scope");
        gun.SoundGunFire = Sound("fire");
        gun.SoundBoltStart = Sound("boltStart");
        gun.SoundBoltEnd = Sound("boltEnd");
        gun.SoundReloadStart = Sound("reloadStart");
        gun.SoundReloadEnd = Sound("reloadEnd");
        gun.SoundOutOfAmonation = Sound("empty");

        // The host's water command passes the water collider below straight to
        // feet.OnTriggerEnter.
        feet = Make("Feet", "Untagged", player.transform).AddComponent<WalkCollider>();
        feet.waterWalkParticles = new GameObject("Splash");
        water = Make("Water", "water", null).AddComponent<Collider>();

        GameObject e = Make("Enemy", "Enemy", null);
        e.transform.localPosition = new Vector3(0, 0, 10);
        e.AddComponent<Rigidbody>().freezeRotation = true;
        Animation clips = e.AddComponent<Animation>();
        clips.AddClip(Clip("idle", 2), "idle");
        clips.AddClip(Clip("hit", 0.5f), "hit");
        clips.AddClip(Clip("death", 1), "death");
        // Play sets the state playing from normalizedTime 0. With a 2-second clip, idle stops
        // after 2 seconds of game time.
        clips.Play("idle");
        enemy = e.AddComponent<Status>();
        enemy.idleAnimationName = "idle";
        // The indexer finds the state by name, and its clip is the one added above.
        enemy.deadAnimations = new AnimationClip[] { clips["death"].clip };
        enemy.hitedAnimations = new AnimationClip[] { clips["hit"].clip };
        // An empty array is used here, not null.
        enemy.hitedAnimations2 = new AnimationClip[0];
        enemy.deadSound = new AudioClip[] { Sound("die") };
        enemy.deadPartical = new GameObject("Blood");
        enemy.explosionPosition = Make("ExplosionPosition", "Untagged", e.transform).transform;
        // The head and body parts get the tags hit_head and hit_body. The host's hit command finds
        // them by name through transform.Find and calls their Hit_Body.
        foreach (string part in new string[] { "head", "body" }) {
            GameObject p = Make(part, "hit_" + part, e.transform);
            p.AddComponent<Collider>();
            Hit_Body hitBody = p.AddComponent<Hit_Body>();
            hitBody.RootObject = e;
            // The head's damage ratio is 1.5 and the body's is 1.
            hitBody.damageRation = part == "head" ? 1.5f : 1;
        }
    }

    /// A live object of the scene.
    static GameObject Make(string name, string tag, Transform parent) {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent;
        // Only objects in Engine.objects are seen by Frame, Clear and Show. A null parent makes a
        // root object.
        Engine.objects.Add(g);
        return g;
    }

    /// A menu script with its AudioSource, as the menus' objects hold them.
    static T MenuObject<T>(string name) where T : Component, new() {
        GameObject g = Make(name, "Untagged", null);
        // The AudioSource is in place before the menu script is added.
        g.AddComponent<AudioSource>();
        return g.AddComponent<T>();
    }

    static AndroidPlugin Plugin() {
        // Each scene load makes a new plugin object, so its sign-in and interstitial state starts
        // fresh each time.
        return Make("AndroidPlugin", "Untagged", null).AddComponent<AndroidPlugin>();
    }

    static GUISkin Skin(int count) {
        GUISkin skin = new GUISkin { name = "skin", customStyles = new GUIStyle[count] };
        // The styles are named "0" up to count minus one.
        for (int i = 0; i < count; i++) skin.customStyles[i] = new GUIStyle { name = i.ToString() };
        return skin;
    }

    static Texture2D Art(string name) {
        return new Texture2D(64, 64) { name = name };
    }

    static AudioClip Sound(string name) {
        return new AudioClip { name = name };
    }

    static AnimationClip Clip(string name, float length) {
        // The length is what Animation.Advance divides by, so it sets how long a state plays at
        // speed 1.
        return new AnimationClip { name = name, length = length };
    }
}

// The example host: does Unity's host part for the game's scripts. It builds a scene, runs the
// stand-in's player loop and takes typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program {
    public static void Main(string[] args) {
        Run(new string[] { "scene", args.Length > 0 ? args[0] : "Menu" });
        Show();
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try {
                if (!Run(words)) Console.WriteLine("unknown command: " + line);
            } catch (Exception e) {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Show();
        }
    }

    static bool Run(string[] words) {
        switch (words[0]) {
            case "click": Scenes.Click(int.Parse(words[1])); return true;
            case "wait": Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
            case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "scene": Scenes.Load(words[1]); break;
            default:
                if (Scenes.current != "Field" || !RunField(words)) return false;
                break;
        }
        Scenes.Step();
        return true;
    }

    /// The typed calls of the play-field scripts.
    static bool RunField(string[] words) {
        Gun gun = Scenes.gun;
        switch (words[0]) {
            case "shoot": gun.Shoot(); break;
            case "reload": gun.Reload(); break;
            case "zoom": gun.Zoom(); break;
            case "zoomin": gun.ZoomDelta(1); break;
            case "zoomout": gun.ZoomDelta(-1); break;
            case "hide": gun.SetActive(false); break;
            case "show": gun.SetActive(true); break;
            case "water": Scenes.feet.OnTriggerEnter(Scenes.water); break;
            case "hit":
                // A bullet in flight reaches the part, as the engine's physics would report it.
                GameObject bullet = Engine.objects.FindLast(g => g.name == "Bullet(Clone)");
                if (bullet == null) throw new InvalidOperationException("no bullet in flight: shoot first");
                Transform part = Scenes.enemy.transform.Find(words[1]);
                part.GetComponent<Hit_Body>().OnHit(new RaycastHit { collider = part.GetComponent<Collider>(), point = part.position }, bullet.GetComponent<AS_Bullet>());
                break;
            default: return false;
        }
        return true;
    }

    /// What the last frame drew, buttons numbered for click; in Field, one line of state.
    static void Show() {
        Debug.lines.Clear();
        int n = 0;
        foreach (GUI.Drawn d in GUI.drawn) Console.WriteLine((d.kind == "button" ? "[" + ++n + "] " : "    ") + d);
        if (Scenes.current != "Field") return;
        Gun gun = Scenes.gun;
        string live = string.Join(", ", Engine.objects.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(k => k.Key + " " + k.Count()));
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Clip {0} AmmoPack {1} Zooming {2} IndexZoom {3} fov {4:F1} timeScale {5:F2} hp {6} score {7} gold {8} kills {9} live: {10}",
            gun.Clip, gun.AmmoPack, gun.Zooming, gun.IndexZoom, gun.NormalCamera.fieldOfView, Time.timeScale, Scenes.enemy.hp, Global.score, Global.gold, Global.totalKill, live));
    }
}

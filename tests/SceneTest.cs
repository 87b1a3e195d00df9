using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts each test from empty saved prefs and reset statics; scenes come from the example's own code.
public abstract class SceneTest {
    protected SceneTest() {
        PlayerPrefs.DeleteAll();
        Global.score = Global.headShots = Global.totalKill = 0;
        Global.isGameOver = Global.isPause = false;
        MainMenu.isQuit = false;
        AudioListener.pause = false;
        StartAppWrapper.isAdLoaded = false;
        Time.timeScale = 1;
        Time.time = 0;
        Debug.lines.Clear();
    }

    protected static void Open(string scene) {
        Scenes.Load(scene);
        Scenes.Step();
    }

    /// The Field scene, its gun given these inspector values before Awake and past the first FireRate.
    protected static Gun FieldGun(System.Action<Gun> inspector) {
        Scenes.Load("Field");
        inspector(Scenes.gun);
        Scenes.Step();
        Scenes.Wait(0.3f);
        return Scenes.gun;
    }

    /// Clicks the first button drawn with that text (and style, when given).
    protected static void Click(string text, string style = null) {
        List<GUI.Drawn> buttons = GUI.drawn.FindAll(d => d.kind == "button");
        int n = buttons.FindIndex(d => d.text == text && (style == null || d.style == style));
        Assert.True(n >= 0, "no button " + text);
        Scenes.Click(n + 1);
    }

    protected static bool Drawn(string text) {
        return GUI.drawn.Exists(d => d.text == text);
    }

    protected static string Saved(string key) {
        return SecurePlayerPrefs.GetString(key, null, Global.PASSWORD);
    }

    protected static int Live(string name) {
        return Engine.objects.FindAll(g => g.name == name).Count;
    }

    protected static T Find<T>() where T : Component {
        return Engine.objects.Find(g => g.GetComponent<T>()).GetComponent<T>();
    }
}

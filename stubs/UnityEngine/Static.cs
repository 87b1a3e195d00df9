// Stand-in for the Unity engine (UnityEngine): the static services the game's scripts call, with
// only those members. What would leave the game (a scene load, a URL, quitting, the spinner, a
// sound) goes through Debug.Log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        public static float time;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Screen {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Application {
        /// The platform the game is built for.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// Set by a load; the host builds the scene it names.
        public static string loadedLevelName;

        public static void LoadLevel(string name) {
            Debug.Log("Application.LoadLevel " + name);
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string name) {
            Debug.Log("Application.LoadLevelAsync " + name);
            AsyncOperation load = new AsyncOperation { level = name };
            Engine.loads.Add(load);
            return load;
        }

        public static void OpenURL(string url) {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit() {
            Debug.Log("Application.Quit");
        }
    }

    public static class AudioListener {
        public static bool pause;
    }

    public static class Handheld {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) {
            style = value;
        }

        public static void StartActivityIndicator() {
            Debug.Log("Handheld.StartActivityIndicator " + style);
        }
    }

    public static class Resources {
        /// Missing art is a blank placeholder named after the resource.
        public static Object Load(string path, Type systemTypeInstance) {
            return new Texture2D(64, 64) { name = path };
        }
    }

    /// Kept in memory for the run.
    public static class PlayerPrefs {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            values[key] = value;
        }

        /// Nothing to write: the values live in memory.
        public static void Save() {
        }

        public static void DeleteAll() {
            values.Clear();
        }
    }

    public static class Debug {
        /// Every line logged, kept for the tests; the host clears it.
        public static List<string> lines = new List<string>();

        public static void Log(object message) {
            Console.WriteLine(message);
            lines.Add(message.ToString());
        }
    }

    /// Immediate-mode GUI: keeps what the last OnGUI drew, and answers a click of the host.
    public static class GUI {
        public class Drawn {
            public string kind, text, style;
            public Rect rect;

            public override string ToString() {
                return kind + " " + rect + " \"" + text + "\"" + (style == null ? "" : " style " + style);
            }
        }

        public static List<Drawn> drawn = new List<Drawn>();
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;
        internal static bool clicked;
        internal static float clickX, clickY;

        /// True for the first button drawn over the host's click.
        public static bool Button(Rect position, string text, GUIStyle style) {
            Draw("button", position, text, style);
            if (!clicked || !position.Contains(clickX, clickY)) return false;
            clicked = false;
            return true;
        }

        public static bool Button(Rect position, Texture image, GUIStyle style) {
            return Button(position, image.name, style);
        }

        public static void Label(Rect position, string text) {
            Draw("label", position, text, null);
        }

        public static void Label(Rect position, string text, GUIStyle style) {
            Draw("label", position, text, style);
        }

        public static void DrawTexture(Rect position, Texture image) {
            Draw("texture", position, image.name, null);
        }

        static void Draw(string kind, Rect position, string text, GUIStyle style) {
            drawn.Add(new Drawn { kind = kind, rect = position, text = text, style = style == null ? null : style.name });
        }
    }
}

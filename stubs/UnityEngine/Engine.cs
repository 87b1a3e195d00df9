// Stand-in for the Unity engine (UnityEngine): the player loop that calls the scripts' messages
// as the engine does, run frame by frame by the example host and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// A pending Invoke, coroutine or Destroy, due at time (and, for a coroutine, once its load is done).
        public class Timer {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public AsyncOperation load;
            public Object target;
            public float time;
        }

        /// The live objects of the scene.
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>(), routines = new List<Timer>(), destroys = new List<Timer>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

        /// Leaves the scene: OnDestroy for its awoken scripts, then its objects and all that was
        /// pending for them.
        public static void Clear() {
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Send(b, "OnDestroy");
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            loads.Clear();
        }

        /// The key is down in the next frame.
        public static void Press(KeyCode key) {
            keysPressed.Add(key);
        }

        /// A click at that point, for the next OnGUI.
        public static void Click(float x, float y) {
            GUI.clicked = true;
            GUI.clickX = x;
            GUI.clickY = y;
        }

        /// One frame: Awake, Start, FixedUpdate, Update, the animations, then the Invokes,
        /// coroutines, loads and Destroys that are due, then OnGUI; then time moves on.
        public static void Frame() {
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            foreach (MonoBehaviour b in Behaviours()) {
                if (!b.awoken) {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.enabled && !b.started) {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Send("FixedUpdate");
            Send("Update");
            float deltaTime = Time.fixedDeltaTime * Time.timeScale;
            foreach (GameObject g in objects.ToArray()) {
                if (g.activeInHierarchy && g.animation && g.animation.enabled) g.animation.Advance(deltaTime);
            }
            foreach (Timer t in Due(invokes)) {
                if (Alive(t.owner)) Send(t.owner, t.method);
            }
            foreach (AsyncOperation load in loads.ToArray()) {
                load.progress = Mathf.Clamp(load.progress + Time.fixedDeltaTime, 0, 1);
                if (load.progress < 1) continue;
                loads.Remove(load);
                Application.loadedLevelName = load.level;
            }
            foreach (Timer t in Due(routines)) Resume(t);
            foreach (Timer t in Due(destroys)) Remove(t.target);
            GUI.drawn.Clear();
            Send("OnGUI");
            GUI.clicked = false;
            Time.time += deltaTime;
        }

        /// Runs a coroutine on to its next yield, then waits for what it yields.
        internal static void Resume(Timer t) {
            if (!Alive(t.owner) || !t.routine.MoveNext()) return;
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            t.time = Time.time + (wait == null ? 0 : wait.seconds);
            t.load = t.routine.Current as AsyncOperation;
            routines.Add(t);
        }

        internal static MethodInfo Method(MonoBehaviour b, string name) {
            return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static List<Timer> Due(List<Timer> pending) {
            List<Timer> due = pending.FindAll(t => t.time <= Time.time && (t.load == null || t.load.progress >= 1));
            pending.RemoveAll(due.Contains);
            return due;
        }

        static bool Alive(MonoBehaviour b) {
            return b && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours() {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray()) {
                if (g.activeInHierarchy) found.AddRange(g.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            return found;
        }

        static void Send(string message) {
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.enabled && b.started && Alive(b)) Send(b, message);
            }
        }

        static void Send(MonoBehaviour b, string message) {
            MethodInfo m = Method(b, message);
            if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Remove(Object target) {
            target.destroyed = true;
            Component c = target as Component;
            if (c != null) c.gameObject.components.Remove(c);
            GameObject g = target as GameObject;
            if (g == null) return;
            objects.Remove(g);
            foreach (Component part in g.components) part.destroyed = true;
            foreach (Transform child in g.transform) Remove(child.gameObject);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): objects, components and the scene hierarchy, with
// only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        string objectName;
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        /// False for null or destroyed objects, as in the engine.
        public static implicit operator bool(Object o) {
            return o != null && !o.destroyed;
        }

        /// Clones a GameObject with its components at that pose and makes it live.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only the root's components are copied, shallowly, and no children are cloned, unlike
            // Unity, which clones the whole hierarchy.
            foreach (Component c in source.components) {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.objects.Add(copy);
            return copy;
        }

        public static void Destroy(Object obj) {
            Destroy(obj, 0);
        }

        /// A GameObject leaves play, or a Component leaves its object, after the delay.
        public static void Destroy(Object obj, float t) {
            if (obj != null) {
                Engine.destroys.Add(new Engine.Timer { target = obj, time = Time.time + t });
            }
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        internal bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only the flag changes in this stub, while Unity also calls OnEnable or OnDisable on
            // the object's enabled scripts.
            active = value;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component c in components) {
                if (c is T) return (T)c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            // An unknown tag gives an empty result in this stub, while Unity throws for a tag that
            // is not defined.
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public override string name {
            get { return gameObject.name; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        /// Looks on this object first, then down its active children.
        public T GetComponentInChildren<T>() where T : Component {
            T found = GetComponent<T>();
            foreach (Transform child in transform) {
                if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        /// Calls the method by name (private ones too) after time seconds.
        public void Invoke(string methodName, float time) {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, time = Time.time + time });
        }

        public void CancelInvoke(string methodName) {
            Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        /// Runs to the first yield at once; the player loop resumes it.
        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(new Engine.Timer { owner = this, routine = routine });
        }

        public void StartCoroutine(string methodName, object value) {
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, new object[] { value }));
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// Set by the host that builds the scene; the local pose is kept.
        public Transform parent {
            get { return parentTransform; }
            // Unity keeps the world pose instead and changes the local values to match.
            set {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position {
            // The parent's scale is ignored here, while Unity scales the local position by it.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        public Transform root {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Transform Find(string name) {
            return children.Find(child => child.name == name);
        }

        /// Turns about an axis of its own.
        public void Rotate(Vector3 axis, float angle) {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator() {
            return children.GetEnumerator();
        }
    }
}

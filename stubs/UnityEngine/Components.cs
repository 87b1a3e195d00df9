// Stand-in for the Unity engine (UnityEngine): the components, assets, enums and attributes that
// the game's scripts use, with only the members that they call. Nothing is rendered or heard:
// what would leave the game goes through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5;

        /// The first live camera tagged MainCamera.
        public static Camera main {
            get {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        /// A screen point in pixels, at position.z in front of this perspective camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float halfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360) * position.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class AudioSource : Behaviour {
        public float pitch = 1;
        /// Set by Play in the engine, which nothing here calls; one-shots leave it false.
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip) {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) {
            Debug.Log("AudioSource.PlayOneShot " + clip.name + " " + volumeScale);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
            Debug.Log("AudioSource.PlayClipAtPoint " + clip.name + " " + position);
        }
    }

    /// States are added by the host; a playing state advances by its clip's length and stops at
    /// the end.
    public class Animation : Behaviour, IEnumerable {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public AnimationCullingType cullingType;

        public void AddClip(AnimationClip clip, string newName) {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public AnimationState this[string name] {
            get { return states.Find(s => s.name == name); }
        }

        /// Plays the default clip.
        public void Play() {
            AnimationState state = states.Find(s => s.clip == clip);
            if (state != null) Play(state.name);
        }

        public void Play(string animation) {
            Play(animation, PlayMode.StopSameLayer);
        }

        /// Stops the others of its layer; one already playing is not rewound.
        public void Play(string animation, PlayMode mode) {
            AnimationState state = this[animation];
            if (state == null) return;
            foreach (AnimationState other in states) {
                if (other != state && other.layer == state.layer) other.playing = false;
            }
            if (!state.playing) {
                state.playing = true;
                state.normalizedTime = 0;
            }
        }

        public void CrossFade(string animation) {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) {
            Play(animation, mode);
        }

        public void Stop() {
            foreach (AnimationState state in states) state.playing = false;
        }

        public bool IsPlaying(string name) {
            AnimationState state = this[name];
            return state != null && state.playing;
        }

        public IEnumerator GetEnumerator() {
            return states.GetEnumerator();
        }

        internal void Advance(float deltaTime) {
            foreach (AnimationState state in states) {
                if (!state.playing) continue;
                state.normalizedTime += deltaTime * state.speed / state.clip.length;
                if (state.normalizedTime >= 1) state.playing = false;
            }
        }
    }

    public class AnimationState {
        public string name;
        public AnimationClip clip;
        public int layer;
        public float speed = 1;
        public float normalizedTime;
        internal bool playing;

        public static implicit operator bool(AnimationState state) {
            return state != null;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;

        public Bounds bounds {
            get { return new Bounds { size = transform.localScale }; }
        }
    }

    public class Light : Behaviour {
    }

    /// The physics is not simulated: forces are taken and have no effect.
    public class Rigidbody : Component {
        public bool freezeRotation;

        public void AddForce(Vector3 force) {
        }

        public void AddForce(Vector3 force, ForceMode mode) {
        }

        public void AddTorque(Vector3 torque) {
        }
    }

    public class Collider : Component {
    }

    /// What the physics reports of a hit; here the host fills it in.
    public struct RaycastHit {
        public Collider collider;
        public Vector3 point;
    }

    public class CharacterController : Component {
        public Vector3 velocity;
    }

    public class Animator : Behaviour {
    }

    public class Texture : Object {
        public int width, height;
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object {
    }

    public class AnimationClip : Object {
        public float length = 1;
    }

    public class GUISkin : Object {
        public GUIStyle[] customStyles;
    }

    public class GUIStyle {
        public string name;
    }

    public class AsyncOperation {
        public float progress;
        internal string level;
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public enum KeyCode { Escape }
    public enum PlayMode { StopSameLayer }
    public enum ForceMode { Impulse }
    public enum AnimationCullingType { AlwaysAnimate }
    public enum RuntimePlatform { Android, WindowsEditor }
    public enum AndroidActivityIndicatorStyle { Large }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) {
        }
    }

    public class HideInInspector : Attribute {
    }

    public class RequireComponent : Attribute {
        public RequireComponent(Type requiredComponent) {
        }
    }
}

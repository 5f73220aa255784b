// Stand-in for the engine's renderers, camera, sound, particles and animator (engine): they keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
    }

    public class TrailRenderer : Renderer { }

    public class Camera : Behaviour
    {

        public static Camera main
        {
            get
            {
                foreach (GameObject go in FrameLoop.objects)
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
        /// <summary>
        /// The point comes back unchanged, so screen and world coordinates coincide here; Unity
        /// projects through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool loop = true;
        public float startSpeed = 5, startSize = 1, startDelay, gravityModifier;
        public bool IsAlive(bool withChildren) { return playing; }
        /// <summary>
        /// Simulate does nothing here; Unity advances the particles by t seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { }
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool Play() { return true; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) { return state == name; }
    }

    // records what the game sets; the state played last runs one normalized unit per second
    public class Animator : Behaviour
    {
        public float speed = 1;
        public AnimatorUpdateMode updateMode;
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        internal string state;
        float playedAt;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        /// <summary>
        /// The hash is ignored and the current state restarts, unlike Unity, which plays the state
        /// with that hash.
        /// </summary>
        public void Play(int stateNameHash) { Play(state, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            playedAt = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time) - normalizedTime;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float now = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
            return new AnimatorStateInfo { state = state, normalizedTime = now - playedAt };
        }
        public void SetTrigger(string name) { values[name] = true; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
    }
}

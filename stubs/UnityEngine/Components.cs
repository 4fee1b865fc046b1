// Stand-in for the Unity engine (UnityEngine): built-in components (colliders, renderers, animation, audio, camera),
// written for this project. They only record what the scripts ask of them.
using System.Collections.Generic;

namespace UnityEngine
{
    // Not a Behaviour in Unity, but it can be enabled and disabled.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) => lastTrigger = name;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Animation : Behaviour
    {
        public string lastPlayed;
        public void Play() => lastPlayed = "(default)";
        public void Play(string clip) => lastPlayed = clip;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        // No projection: every screen point maps to the camera's own world position.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position;
    }
}

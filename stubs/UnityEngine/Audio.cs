// Stand-in for the Unity engine: sound, animation, particles and art without any device. Clips and
// sprites are blank named placeholders; the components keep the state the host can show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>Plays until stopped (clips have no length here).</summary>
    public class AudioSource : Behaviour
    {
        bool playing, paused;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public bool isPlaying => playing && !paused;

        /// <summary>The clip PlayOneShot played last (stand-in only).</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play() { playing = true; paused = false; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() => playing = paused = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    /// <summary>Keeps the parameters set; a trigger reads as a true bool, as in Unity.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the parameters set.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

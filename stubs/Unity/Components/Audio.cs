// Stand-in for Unity's audio types (AudioSource, AudioClip, UnityEngine.Audio.AudioMixer and AudioMixerGroup):
// own code, only the members the game calls; no sound is played, the components only hold what scripts set and read.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        /// <summary>Length in seconds.</summary>
        public float length { get; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public AudioMixer(string name) { this.name = name; }

        public bool SetFloat(string name, float value) { _values[name] = value; return true; }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name) { this.name = name; }
    }
}

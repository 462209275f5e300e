// Stand-in for Unity's Animator, AnimatorStateInfo and ParticleSystem: own code, only the members the game
// calls; no clips or particles run, the components only hold what scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Every parameter set so far by name; a trigger is kept as true.</summary>
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        public void SetTrigger(string name) { Parameters[name] = true; }
        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        public void SetFloat(string name, float value) { Parameters[name] = value; }
        public float GetFloat(string name) => Get<float>(name);

        T Get<T>(string name)
        {
            object value;
            return Parameters.TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }

        // No clips play, so no transition is ever under way.
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        // No state is ever next, so no name matches.
        public bool IsName(string name) => false;
    }

    public class ParticleSystem : Component
    {
        bool _emissionEnabled = true;

        public bool isPlaying { get; private set; }

        public EmissionModule emission => new EmissionModule(this);

        public void Play() { Play(true); }

        public void Play(bool withChildren) { SetPlaying(withChildren, true); }

        // As in Unity, Stop() stops the child systems too.
        public void Stop() { SetPlaying(true, false); }

        void SetPlaying(bool withChildren, bool playing)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                system.isPlaying = playing;
        }

        /// <summary>Reads and writes through to its particle system, as in Unity.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system) { _system = system; }

            public bool enabled
            {
                get { return _system._emissionEnabled; }
                set { _system._emissionEnabled = value; }
            }
        }
    }
}

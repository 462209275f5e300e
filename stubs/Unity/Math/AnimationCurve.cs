// Stand-in for Unity's UnityEngine.Keyframe and UnityEngine.AnimationCurve (own code; only the members
// the game calls): the curve is linear between keys.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    return a.value + (keys[i].value - a.value) * (time - a.time) / (keys[i].time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}

// Stand-in for UnityEngine.AnimationCurve: a curve through keys, linear between them (eased for EaseInOut).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly Keyframe[] keys;
        private bool eased;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (keys ?? Array.Empty<Keyframe>()).OrderBy(k => k.time).ToArray();
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd)) { eased = true };

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time >= keys[i].time) continue;
                Keyframe a = keys[i - 1], b = keys[i];
                float t = (time - a.time) / (b.time - a.time);
                if (eased) t = t * t * (3f - 2f * t);
                // Linear unless eased; Unity eases every span of zero-tangent keys.
                return a.value + (b.value - a.value) * t;
            }
            return keys[keys.Length - 1].value;
        }
    }
}

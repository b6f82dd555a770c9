// Stand-in for the Unity engine (UnityEngine.AnimationCurve): keys sorted by time; Evaluate interpolates
// between keys along a cubic Hermite segment made from their tangents and holds the first and last values outside them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public List<Keyframe> m_keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_keys = new List<Keyframe>(keys);
            m_keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get { return m_keys.ToArray(); }
            set { m_keys = new List<Keyframe>(value); }
        }

        public int AddKey(float time, float value)
        {
            int index = 0;
            while (index < m_keys.Count && m_keys[index].time < time)
            {
                index++;
            }
            if (index < m_keys.Count && m_keys[index].time == time)
            {
                return -1;
            }
            m_keys.Insert(index, new Keyframe(time, value));
            return index;
        }

        public void RemoveKey(int index)
        {
            m_keys.RemoveAt(index);
        }

        public float Evaluate(float time)
        {
            if (m_keys.Count == 0)
            {
                return 0f;
            }
            if (time <= m_keys[0].time)
            {
                return m_keys[0].value;
            }
            for (int i = 1; i < m_keys.Count; i++)
            {
                if (time <= m_keys[i].time)
                {
                    Keyframe from = m_keys[i - 1];
                    Keyframe to = m_keys[i];
                    float span = to.time - from.time;
                    float s = (time - from.time) / span;
                    float s2 = s * s;
                    float s3 = s2 * s;
                    // Tangents are taken as finite slopes. An infinite tangent, which Unity treats
                    // as a stepped key that holds its value, gives an infinite or NaN result here.
                    return (2f * s3 - 3f * s2 + 1f) * from.value + (s3 - 2f * s2 + s) * from.outTangent * span
                        + (3f * s2 - 2f * s3) * to.value + (s3 - s2) * to.inTangent * span;
                }
            }
            return m_keys[m_keys.Count - 1].value;
        }
    }
}

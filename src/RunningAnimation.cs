/*
 * Plays one animation on one object by evaluating an ObjectPartAnimable's curves at a normalized
 * timer running from 0 to 1 per cycle. AnimableObjectAnimations calls InternalUpdate twice a
 * frame: first with secondPass false, just after restoring the object's backed-up pose, then with
 * true. Non-additive rotation, position and scale channels are written in the first call, additive
 * ones in the second. Only the second call advances the timer and reports completion, so both
 * calls of a frame evaluate the same time.
 */
using UnityEngine;

public class RunningAnimation
{
    public string EventName;
    public bool Finished = false;
    public bool StopAsked = false;

    private GameObject m_go;

    private Vector3 m_orthogonalOfDirection;
    private Vector3 m_rightOfDirection;

    private ObjectPartAnimable m_animablePart;
    /// <summary>
    /// Normalized progress: 0 starts a cycle and 1 ends it, while negative values count down the
    /// start delay.
    /// </summary>
    private float m_timer = 0;
    private float m_duration;
    private float m_speed;
    private float m_userAmplitude;
    private bool m_loop;

    /// <summary>
    /// Read by stop requests; true lets a loop play out its current cycle after StopAsked is set.
    /// </summary>
    public bool AnimationAllowedToFinish
    {
        get
        {
            return m_animablePart.LoopAllowFinish;
        }
    }

    public Transform TransformAnimable
    {
        get
        {
            return m_go.transform;
        }
    }

    public GameObject GameObject
    {
        get { return m_go; }
    }

    public RunningAnimation(GameObject go, ObjectPartAnimable animable, float speed, Vector3 orthogonal, float delay = 0, float amplitude = 1)
    {
        m_go = go;
        m_speed = speed;
        m_userAmplitude = amplitude;
        m_animablePart = animable;
        m_duration = animable.Duration;
        m_loop = animable.Loop;
        m_orthogonalOfDirection = orthogonal;
        m_rightOfDirection = GenericTool.QuaternionRotRight * orthogonal;
        // Both delays are in cycle units because the timer grows by deltaTime × speed / duration;
        // a total delay of 0.5 with a 2-second duration at speed 1 waits 1 second.
        m_timer = -delay - animable.Delay;
    }

    public bool InternalUpdate(bool secondPass = false)
    {
        if (m_go == null)
        {
            return true;
        }

        //Animation timer
        if (m_timer > 1)
        {
            // Looping subtracts one cycle and keeps the overshoot, so 1.03 becomes 0.03. A stop
            // request or a non-looping animation clamps the timer to 1 and marks it finished, so
            // the finishing frame still evaluates every channel at exactly 1.
            if (m_loop && !StopAsked)
            {
                m_timer -= 1;
            }
            else
            {
                Finished = true;
                m_timer = 1;
            }
        }

        //Rotation

        if (m_animablePart.Rotation.Enabled && m_animablePart.Rotation.Additive == secondPass)
        {
            // Additive == secondPass picks which call each channel runs in. The first pass starts
            // from the backed-up angles so curves override only the axes they animate, while the
            // second starts from zero so unanimated axes add nothing.
            Vector3 euleurs = Vector3.zero;
            if (!secondPass)
            {
                euleurs = AnimableObjectAnimations.InitialTransformByGo[m_go].localRotation.eulerAngles;
            }

            // A curve with fewer than two keys leaves its axis alone. Otherwise value =
            // Evaluate(t) × user amplitude × Amplitude + Offset, for example 0.5 × 2 × 30 + 10 =
            // 40 degrees.
            if (m_animablePart.Rotation.CurveX.Curve.keys.Length > 1)
            {
                euleurs.x = m_animablePart.Rotation.CurveX.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveX.Amplitude + m_animablePart.Rotation.CurveX.Offset;
            }

            if (m_animablePart.Rotation.CurveY.Curve.keys.Length > 1)
            {
                euleurs.y = m_animablePart.Rotation.CurveY.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveY.Amplitude + m_animablePart.Rotation.CurveY.Offset;
            }

            if (m_animablePart.Rotation.CurveZ.Curve.keys.Length > 1)
            {
                euleurs.z = m_animablePart.Rotation.CurveZ.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveZ.Amplitude + m_animablePart.Rotation.CurveZ.Offset;
            }

            // These flags rotate about a heading-derived axis instead of setting Euler angles. X
            // uses the axis given at construction and Z the second axis computed from it there; X
            // wins when both flags are set, and the Y value is unused here.
            if (m_animablePart.Rotation.OrthogonalIsXAxis || m_animablePart.Rotation.OrthogonalIsZAxis)
            {
                if (m_animablePart.Rotation.OrthogonalIsXAxis)
                {
                    // Pre-multiplying applies the turn about a world-space axis on top of the
                    // current world rotation.
                    m_go.transform.rotation = Quaternion.AngleAxis(euleurs.x, m_orthogonalOfDirection) * m_go.transform.rotation;
                }
                else
                {
                    m_go.transform.rotation = Quaternion.AngleAxis(euleurs.z, m_rightOfDirection) * m_go.transform.rotation;
                }
            }
            else if (!m_animablePart.Rotation.Additive && !secondPass)
            {
                m_go.transform.localRotation = Quaternion.Euler(euleurs);
            }
            else
            {
                // Additive rotation adds the curve angles to the current local Euler angles, which
                // the first pass has already set.
                m_go.transform.localRotation = Quaternion.Euler(m_go.transform.localRotation.eulerAngles + euleurs);
            }
        }

        //Translation
        if (m_animablePart.Position.Enabled && m_animablePart.Position.Additive == secondPass)
        {
            Vector3 localPosVector = Vector3.zero;
            if (!secondPass)
            {
                localPosVector = AnimableObjectAnimations.InitialTransformByGo[m_go].localPosition;
            }

            if (m_animablePart.Position.CurveX.Curve.keys.Length > 1)
            {
                localPosVector.x = m_animablePart.Position.CurveX.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Position.CurveX.Amplitude + m_animablePart.Position.CurveX.Offset;
            }

            if (m_animablePart.Position.CurveY.Curve.keys.Length > 1)
            {
                localPosVector.y = m_animablePart.Position.CurveY.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Position.CurveY.Amplitude + m_animablePart.Position.CurveY.Offset;
            }

            if (m_animablePart.Position.CurveZ.Curve.keys.Length > 1)
            {
                localPosVector.z = m_animablePart.Position.CurveZ.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Position.CurveZ.Amplitude + m_animablePart.Position.CurveZ.Offset;
            }


            // Reprojects the three components onto the object's current right, up and forward
            // directions before they are applied.
            if (m_animablePart.Position.UseLocalAxis)
            {
                localPosVector = m_go.transform.right * localPosVector.x + m_go.transform.up * localPosVector.y + m_go.transform.forward * localPosVector.z;
            }

            if (!m_animablePart.Position.Additive && !secondPass)
            {
                m_go.transform.localPosition = localPosVector;
            }
            else
            {
                // Additive offsets, here and for scale below, are summed onto what the first pass
                // produced.
                m_go.transform.localPosition += localPosVector;
            }
        }

        //Scale
        if (m_animablePart.Scale.Enabled && m_animablePart.Scale.Additive == secondPass)
        {
            Vector3 localScaleVector = Vector3.zero;
            if (!secondPass)
            {
                localScaleVector = AnimableObjectAnimations.InitialTransformByGo[m_go].localScale;
            }

            if (m_animablePart.Scale.CurveX.Curve.keys.Length > 1)
            {
                localScaleVector.x = m_animablePart.Scale.CurveX.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Scale.CurveX.Amplitude + m_animablePart.Scale.CurveX.Offset;
            }

            if (m_animablePart.Scale.CurveY.Curve.keys.Length > 1)
            {
                localScaleVector.y = m_animablePart.Scale.CurveY.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Scale.CurveY.Amplitude + m_animablePart.Scale.CurveY.Offset;
            }

            if (m_animablePart.Scale.CurveZ.Curve.keys.Length > 1)
            {
                localScaleVector.z = m_animablePart.Scale.CurveZ.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Scale.CurveZ.Amplitude + m_animablePart.Scale.CurveZ.Offset;
            }

            if (!m_animablePart.Scale.Additive && !secondPass)
            {
                m_go.transform.localScale = localScaleVector;
            }
            else
            {
                m_go.transform.localScale += localScaleVector;
            }
        }

        //UVPosition
        if (m_animablePart.UVPosition.Enabled)
        {
            float x = 0;
            float y = 0;

            if (m_animablePart.UVPosition.CurveX.Curve.keys.Length > 1)
            {
                x = m_animablePart.UVPosition.CurveX.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.UVPosition.CurveX.Amplitude + m_animablePart.UVPosition.CurveX.Offset;
            }

            if (m_animablePart.UVPosition.CurveY.Curve.keys.Length > 1)
            {
                y = m_animablePart.UVPosition.CurveY.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.UVPosition.CurveY.Amplitude + m_animablePart.UVPosition.CurveY.Offset;
            }
        }

        // The first pass stops here so that the timer advances, and completion is reported, only
        // once per frame.
        if (!secondPass)
        {
            return false;
        }

        // With duration 2 and speed 1, a 0.016 s frame adds 0.008; speed 2 shortens a cycle to 1
        // second.
        m_timer += Time.deltaTime * m_speed / m_duration;
        return Finished;
    }

    public bool TargetIs(GameObject target)
    {
        if (m_go.Equals(target))
        {
            return true;
        }
        return false;
    }
}

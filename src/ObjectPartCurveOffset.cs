/*
 * One channel's curve, applied as Evaluate(t) × user amplitude × Amplitude + Offset.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPartCurveOffset
{
    public AnimationCurve Curve;
    public float Offset;
    public float Amplitude = 1;
}

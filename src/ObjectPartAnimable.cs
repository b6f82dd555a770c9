/*
 * Curve set a RunningAnimation plays: Duration is seconds per cycle at speed 1, and Delay is
 * counted in cycles.
 */
using System;

[Serializable]
public class ObjectPartAnimable
{
    public bool Loop;
    public bool LoopAllowFinish;
    public float Duration;
    public float Delay;

    public XYZPartCurveTranslate Position;
    public XYZPartCurveRotation Rotation;
    public XYZPartCurve Scale;
    public UVPartCurve UVPosition;
}

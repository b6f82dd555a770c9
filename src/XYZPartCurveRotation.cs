/*
 * Rotation channel curves; the Orthogonal flags turn the X or Z angle into a rotation about a
 * heading-derived axis.
 */
using System;

[Serializable]
public class XYZPartCurveRotation
{
    public bool Enabled;

    public bool OrthogonalIsXAxis;
    public bool OrthogonalIsZAxis;
    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;
}

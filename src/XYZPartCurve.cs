/*
 * Three-curve channel used for scale; Additive moves it to the second, additive pass.
 */
using System;

[Serializable]
public class XYZPartCurve
{
    public bool Enabled;

    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;
}

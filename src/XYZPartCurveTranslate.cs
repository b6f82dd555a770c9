/*
 * Position channel curves; UseLocalAxis reprojects the result onto the object's right, up and
 * forward.
 */
using System;

[Serializable]
public class XYZPartCurveTranslate
{
    public bool Enabled;
    public bool UseLocalAxis;
    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;
}

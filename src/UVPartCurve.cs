/*
 * Two-curve X and Y channel pair, switched on per animation through Enabled.
 */
using System;

[Serializable]
public class UVPartCurve
{
    public bool Enabled;

    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
}

/// <summary>
/// The screen's aspect ratio, sorted into the three layouts the UI knows.
/// </summary>
public enum SCREEN_RATIO
{
    RATIO_4_3,
    RATIO_16_10,
    RATIO_16_9
}

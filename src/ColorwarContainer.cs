/// <summary>
/// Holds the colour-war state across scenes.
/// </summary>
public class ColorwarContainer
{
    private static ColorWarState s_state;

    /// <summary>
    /// The colour-war state, made on first use.
    /// </summary>
    public static ColorWarState GetColorWarState()
    {
        return s_state ?? (s_state = new ColorWarState());
    }
}

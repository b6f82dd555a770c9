/// <summary>
/// Whether this build plays without the server (it then takes any profile name).
/// </summary>
public class OfflineVersion
{
    public static bool IsOffline;
}

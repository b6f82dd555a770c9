using UnityEngine;

/// <summary>
/// The bridge to the iOS native side (object "IOSNativeListener"). iCloud is a device service this machine
/// does not have, so no account is read from it.
/// </summary>
public class IOSNativeListener : MonoBehaviour
{
    public bool ReadCloudDatas()
    {
        return false;
    }
}

using UnityEngine;

/// <summary>
/// Object helpers.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// A copy of the prefab at that Resources path.
    /// </summary>
    public static GameObject Instantiate(string resourcePath, Vector3 position, Quaternion rotation)
    {
        return (GameObject)Object.Instantiate(Resources.Load(resourcePath), position, rotation);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deactivates scene objects by name and brings them back, also once they are inactive and can no
/// longer be found; it also hosts coroutines for static code.
/// </summary>
public class DisabledManager : MonoBehaviour
{
    public static DisabledManager Instance;

    private readonly Dictionary<string, GameObject> m_disabled = new Dictionary<string, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void DisableObject(string name)
    {
        GameObject go = Find(name);
        if (go != null)
        {
            m_disabled[name] = go;
            go.SetActive(false);
        }
    }

    public void EnabledObject(string name)
    {
        GameObject go = Find(name);
        if (go != null)
        {
            go.SetActive(true);
        }
    }

    private GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null && m_disabled.ContainsKey(name))
        {
            go = m_disabled[name];
        }
        if (go == null)
        {
            UnityEngine.Logger.LogError("DisabledManager: no object named " + name);
        }
        return go;
    }
}

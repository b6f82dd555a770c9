// Stand-in for the audio toolkit's SingletonMonoBehaviour<T>: the one instance of a behaviour, created
// from a prefab on first use when auto-creation is set.
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T s_instance;
    private static GameObject s_autoCreatePrefab;

    public static T Instance
    {
        get
        {
            if (s_instance == null && s_autoCreatePrefab != null)
            {
                Object.Instantiate(s_autoCreatePrefab);
            }
            return s_instance == null ? null : s_instance;
        }
    }

    public static bool DoesInstanceExist()
    {
        return s_instance != null;
    }

    public static void SetSingletonAutoCreate(GameObject prefab)
    {
        s_autoCreatePrefab = prefab;
    }

    protected virtual void Awake()
    {
        if (s_instance == null)
        {
            s_instance = (T)this;
        }
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(s_instance, this))
        {
            s_instance = null;
        }
    }
}

/*
 * Counts Timer down each frame and, on reaching zero, disables the object, despawns it through
 * PoolObject, or destroys it.
 */
using UnityEngine;

public class RemoveTimer : MonoBehaviour
{
    public bool DisableOnly = false;

    public float Timer = 2f;
    float m_startTimer;

    void Awake()
    {
        m_startTimer = Timer;
    }

    void Update()
    {
        if (Timer <= 0)
        {
            if (DisableOnly)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (GetComponent<PoolObject>() != null)
                {
                    GetComponent<PoolObject>().Despawn();
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            // Restoring the Awake value lets a pooled or re-enabled object count down the full
            // time again.
            Timer = m_startTimer;
        }
        Timer -= Time.deltaTime;
    }
}

/*
 * Gives each subclass T one shared static instance, registered in Awake or found or created on
 * first access to instance, and cleared on disable or application quit so the next access looks it
 * up again.
 */
using UnityEngine;


public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance = null;

    public static T instance
    {

        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if (m_Instance == null)
                {
                    m_Instance = new GameObject("Temp Instance of " + typeof(T)).AddComponent<T>();
                }
                // Init runs only when the getter itself fills the slot, not when Awake registered
                // the instance.
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    // Awake function from Unity's MonoBehavior
    protected virtual void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;


        }
    }
    public virtual void Init()
    {

    }

    void OnApplicationQuit()
    {
        m_Instance = null;
    }

    public virtual void OnDisable()
    {
        m_Instance = null;
    }



    protected virtual void OnDestroy()
    {
    }




}

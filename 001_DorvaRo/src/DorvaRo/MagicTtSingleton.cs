using UnityEngine;


namespace DorvaRo
{
    /// <summary>
    /// Singleton pattern.
    /// </summary>
    public abstract class MagicTtSingleton<T> : MonoBehaviour where T : MagicTtSingleton<T>
    {
        private static T m_Instance;

        private bool m_Initialized;

        public static T instance
        {
            // Simple singleton checking instance
            get
            {
                // Unity's == also treats a destroyed instance as null, so a lost one is searched
                // for or recreated.
                if (m_Instance == null)
                {
                    // In case we don't have an instance set 
                    m_Instance = FindObjectOfType(typeof(T)) as T;

                    if (m_Instance == null)
                    {
                        // In case we couldn't find a instance in the scene

                        // create a new GameObject with Game Manager script attached.
                        m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).
                            GetComponent<T>();

                        if (m_Instance == null)
                        {
                            Debug.LogError("Problem during the creation of " + typeof(T).ToString());
                        }
                        if (!((MagicTtSingleton<T>)m_Instance).m_Initialized)
                        {
                            m_Instance.Init();
                        }
                    }
                }
                return m_Instance;
            }
        }

        void Awake()
        {
            // The first Awake wins; later copies stay alive but are never returned and never get
            // Init.
            if (m_Instance == null)
            {
                m_Instance = this as T;
                m_Initialized = true;
                m_Instance.Init();
            }
        }

        public virtual void Init()
        {
        }
        void OnApplicationQuit()
        {
            // Cleared so a later access looks the instance up again.
            m_Instance = null;
        }
    }
}

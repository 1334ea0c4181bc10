using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// One instance, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// A MonoBehaviour on an object of its own, made on first use and kept across scene loads.
    /// </summary>
    public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class SingletonMonoBehaviour<T> : MonoSingletonBase<T> where T : MonoBehaviour, new()
    {
    }
}

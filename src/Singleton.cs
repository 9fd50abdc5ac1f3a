using UnityEngine;

namespace FourPics
{
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        private static T _instance;

        // A destroyed instance compares equal to null, so after a scene change another one is found or made.
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }
}

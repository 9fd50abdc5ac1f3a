/*
 * Singleton variant whose GameObject is kept across scene loads through DontDestroyOnLoad.
 */
namespace FourPics
{
    public class PersistentSingleton<T> : Singleton<T> where T : UnityEngine.Component
    {
        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }
    }
}

/*
 * Base for singleton repositories: Get, Save and CommitChanges pass straight to SimpleStorage, so
 * saved values stay in memory until a subclass commits them.
 */
using UnityEngine;

namespace FourPics
{
    public class RepositoryBase<T> : Singleton<T> where T : Component
    {
        protected TValue Get<TValue>(string key) where TValue : class
        {
            return SimpleStorage.Instance.Get<TValue>(key);
        }

        protected void Save<TValue>(TValue value, string key) where TValue : class
        {
            SimpleStorage.Instance.Save(value, key);
        }

        protected void CommitChanges()
        {
            SimpleStorage.Instance.CommitChanges();
        }
    }
}

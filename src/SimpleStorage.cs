/*
 * Keeps game data in PlayerPrefs. Booleans skip the cache and go straight in as 1 or 0. Strings
 * are stored as they are, and any other value as JsonUtility JSON.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FourPics
{
    // Keeps the values it has read or been given in memory; CommitChanges writes the saved ones to PlayerPrefs.
    public class SimpleStorage : Singleton<SimpleStorage>
    {
        private Dictionary<string, object> _values = new Dictionary<string, object>();
        private HashSet<string> _pendingKeys = new HashSet<string>();

        public bool GetBool(string key, bool defaultValue)
        {
            // Any stored int other than 1 reads as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public void SaveBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public T Get<T>(string key) where T : class
        {
            object value;
            // On a miss, a key absent from PlayerPrefs gives null and is not cached. Otherwise the
            // value is parsed once and cached, so later Gets return that same object.
            if (!_values.TryGetValue(key, out value))
            {
                if (!PlayerPrefs.HasKey(key))
                {
                    return null;
                }

                var stored = PlayerPrefs.GetString(key);
                value = typeof(T) == typeof(string) ? stored : (object)JsonUtility.FromJson<T>(stored);
                _values[key] = value;
            }
            // Gives null if the cached object is not a T.
            return value as T;
        }

        public void Save<T>(T value, string key) where T : class
        {
            _values[key] = value;
            _pendingKeys.Add(key);
        }

        public void CommitChanges()
        {
            // Each key is written once per commit, with the last value saved under it.
            foreach (var key in _pendingKeys)
            {
                var value = _values[key];
                PlayerPrefs.SetString(key, value as string ?? JsonUtility.ToJson(value));
            }
            _pendingKeys.Clear();
            PlayerPrefs.Save();
        }
    }
}

/*
 * A scene-held list of prefabs, searched in order for the first whose root has a component of the
 * requested type; null comes back when none matches.
 */
using UnityEngine;

namespace FourPics
{
    public class PrefabContainer : Singleton<PrefabContainer>
    {
        public GameObject[] Prefabs;

        public GameObject GetPrefab<T>() where T : Component
        {
            foreach (var prefab in Prefabs)
            {
                if (prefab.GetComponent<T>() != null)
                {
                    return prefab;
                }
            }
            return null;
        }
    }
}

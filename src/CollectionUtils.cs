/*
 * Small random and list helpers built on Unity's Random.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace FourPics
{
    public static class CollectionUtils
    {
        /// <summary>
        /// Returns a new list in list's order, duplicates included, leaving out any item that other
        /// contains; neither input is changed, and each item costs a linear scan of other.
        /// </summary>
        public static List<T> Except<T>(List<T> list, List<T> other)
        {
            var result = new List<T>();
            foreach (var item in list)
            {
                if (!other.Contains(item))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        // Both ends are included: GetRandomBetween(1, 2) gives 1 or 2.
        public static int GetRandomBetween(int min, int max)
        {
            return Random.Range(min, max + 1);
        }

        // Shuffles the list in place (Fisher-Yates) and returns it.
        public static List<T> ShuffleList<T>(List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
            return list;
        }
    }
}

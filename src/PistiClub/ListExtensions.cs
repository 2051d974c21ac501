using System.Collections.Generic;

namespace PistiClub
{
    public static class ListExtensions
    {
        /// <summary>
        /// Swaps each item, from the last down, with a random one at or before it.
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = UnityEngine.Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}

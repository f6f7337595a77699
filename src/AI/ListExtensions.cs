using System.Collections.Generic;

namespace AI
{
    public static class ListExtensions
    {
        private static readonly System.Random rnd = new System.Random();

        /// <summary>
        /// Fisher–Yates shuffle in place.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}

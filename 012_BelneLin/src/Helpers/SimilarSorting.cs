/*
 * Reorders a list in place: elements also in the reference list move to the front in reference
 * order, and the rest follow in their previous order. For example, [c, a, b] with [a, b] becomes
 * [a, b, c].
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelneLin.Helpers
{
    public static class SimilarSorting
    {
        /// <summary>
        /// сортировка согласующихся элементов
        /// </summary>
        /// <param name="target">сортируемые элементы</param>
        /// <param name="pattern">опорные элементы в нужной последовательности</param>
        public static void Sort<T>(IList<T> target, IList<T> pattern)
        {
            int i0 = 0;
            for (int i = 0; i < pattern.Count; i++)
            {
                T e = pattern[i];

                int ii;
                // i0 is the next front slot, and an element that is missing (-1) or already placed
                // below i0 is skipped without advancing it.
                if ((ii = target.IndexOf(e)) >= i0)
                {
                    if (i0 != ii)
                    {
                        T ee = target[ii];
                        target.RemoveAt(ii);
                        target.Insert(i0, ee);
                    }
                    i0++;
                }
            }
        }
    }
}

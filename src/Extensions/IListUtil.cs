/*
 * Picks a random list element with Unity's integer Random.Range, whose upper bound is exclusive.
 * An empty list throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace Extensions
{
    public static class IListUtil
    {
        public static T GetRandom<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                throw new ArgumentException("Value cannot be an empty collection.", nameof(list));
            }

            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}

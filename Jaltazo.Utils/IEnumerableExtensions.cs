/*
 * Adds a ForEach that runs an action on each item of any sequence in order. An exception from the
 * action stops the loop and propagates.
 */
using System;
using System.Collections.Generic;

namespace Jaltazo.Utils
{
    public static class IEnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> @this, Action<T> action)
        {
            foreach (var item in @this)
            {
                action(item);
            }
        }
    }
}

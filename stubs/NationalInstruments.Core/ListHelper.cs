// Stand-in for the platform's collection helpers that the library calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Core
{
    public static class ListHelper
    {
        /// <summary>
        /// Returns a new list holding the same items, which stays as it is when the source changes.
        /// </summary>
        public static IList Clone(IList list)
        {
            return new List<object>(list.Cast<object>());
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}

// Stands in for DevExpress.Data.Extensions (DevExpress data library helpers, not served): the
// FindIndex extension the client infrastructure calls on arrays.
using System;
using System.Collections.Generic;

namespace DevExpress.Data.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>Index of the first item matching <paramref name="predicate"/>, or -1.</summary>
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item)) return index;
                index++;
            }
            return -1;
        }
    }
}

// Stands in for the DevExpress.Mvvm.Native collection helpers the client infrastructure (007)
// calls: GetOrAdd on a dictionary and ForEach on a sequence.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under the key, created by the factory and stored on first use.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> createValue)
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = createValue();
                dictionary[key] = value;
            }

            return value;
        }
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}

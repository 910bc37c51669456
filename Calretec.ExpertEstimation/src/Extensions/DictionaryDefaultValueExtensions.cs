using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Dictionary look-ups that fall back to a value given by the caller.
    /// </summary>
    public static class DictionaryDefaultValueExtensions
    {
        /// <summary>
        /// The value stored under the key, or <paramref name="defaultValue"/> when the key is null or missing.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
        {
            if (key is null || !source.TryGetValue(key, out var value))
            {
                return defaultValue;
            }

            return value;
        }
    }
}

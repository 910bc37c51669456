using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Attempts to add the specified key and value to the <see cref="ConcurrentDictionary{TKey, TValue}"/>, or update the key and value.
        /// </summary>
        /// <typeparam name="TKey">Type of key</typeparam>
        /// <typeparam name="TValue">Type of value</typeparam>
        /// <param name="source"><see cref="ConcurrentDictionary{TKey, TValue}"/> source</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns><see cref="System.Boolean"/></returns>
        /// <seealso cref="System.Collections.Concurrent.ConcurrentDictionary{TKey, TValue}"/>
        public static bool TryAddOrTryUpdate<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            // TryAdd fails only when the key already exists; another thread may then remove or
            // change the entry before the update below.
            if (source.TryAdd(key, value))
            {
                return true;
            }

            // If the key was removed since TryAdd failed, nothing is added and false is returned.
            if (source.TryGetValue(key, out var original))
            {
                // TryUpdate replaces only if the value is still the one just read, so a concurrent
                // change between the read and the update makes this return false instead of
                // overwriting it.
                return source.TryUpdate(key, value, original);
            }

            return false;
        }

        /// <summary>
        /// Adds a range if keys not present.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="values">The values.</param>
        /// <param name="other">The other.</param>
        public static void AddRangeIfKeysNotPresent<TKey, TValue>(this IDictionary<TKey, TValue> values, IDictionary<TKey, TValue> other)
        {
            // Nothing happens when there is nothing to add or no target to add to. Keys already in
            // values keep their existing value.
            if (other.IsNullOrEmpty() || values.IsNull())
            {
                return;
            }

            foreach (var pair in other)
            {
                if (!values.ContainsKey(pair.Key))
                {
                    values.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Merges the decimal lookups.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="values">The values.</param>
        /// <param name="other">The other.</param>
        /// <param name="factor">The factor.</param>
        public static void MergeDecimalLookups<TKey>(this IDictionary<TKey, decimal> values, IDictionary<TKey, decimal> other, decimal factor = 1)
        {
            // A null values dictionary is not checked and throws on first access.
            if (other == null)
            {
                return;
            }

            foreach (var pair in other)
            {
                if (values.ContainsKey(pair.Key))
                {
                    // Existing totals are increased by the scaled value, e.g. 10 plus 4 with
                    // factor 0.5 gives 12.
                    values[pair.Key] += pair.Value * factor;
                }
                else
                {
                    // New keys are also scaled, so a missing key with value 4 and factor 0.5 is
                    // stored as 2.
                    values.Add(pair.Key, pair.Value * factor);
                }
            }
        }

        /// <summary>
        /// Merges the decimal lookups.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="values">The values.</param>
        /// <returns>Dictionary&lt;TKey, System.Decimal&gt;.</returns>
        public static Dictionary<TKey, decimal> MergeDecimalLookups<TKey>(this IEnumerable<IDictionary<TKey, decimal>> values)
        {
            // Each input is merged with factor 1, so the result holds plain per-key sums, e.g.
            // {a:1} and {a:2, b:3} give {a:3, b:3}. An empty sequence gives an empty dictionary; a
            // null element is skipped by the merge.
            var resultDict = new Dictionary<TKey, decimal>();
            foreach (var dict in values)
            {
                resultDict.MergeDecimalLookups(dict);
            }

            return resultDict;
        }

        /// <summary>
        /// Gets or add a value in a dictionary
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="factory">The factory.</param>
        /// <returns>TValue.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            Func<TKey, TValue> factory)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            // The factory runs only on a miss. If it adds the same key itself, the Add below
            // throws.
            value = factory(key);
            dictionary.Add(key, value);
            return value;
        }

        /// <summary>
        /// Gets or add a value in a dictionary
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <returns>TValue.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
            where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                // Every miss stores a fresh instance, so later changes to the returned object are
                // seen through the dictionary.
                value = new TValue();
                dictionary.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// Updates the values of the current dictionary with those of the one supplied
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="destination">The destination.</param>
        /// <param name="source">The source.</param>
        public static void UpdateFrom<TKey, TValue>(this IDictionary<TKey, TValue> destination,
            IDictionary<TKey, TValue> source)
        {
            // Keys are snapshotted so that destination and source can be the same dictionary
            // without modifying a collection during enumeration. Keys only in destination are left
            // as they are.
            foreach (var key in source.Keys.ToArray())
            {
                destination[key] = source[key];
            }
        }

        /// <summary>
        /// Updates the values of the current dictionary with those of the one supplied
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value, non nullable.</typeparam>
        /// <param name="destination">The destination.</param>
        /// <param name="source">The source.</param>
        public static void UpdateFrom<TKey, TValue>(this IDictionary<TKey, TValue?> destination,
            IDictionary<TKey, TValue> source) where TValue : struct
        {
            // Each value is wrapped as a non-null nullable; keys absent from source keep their
            // current value, including null.
            foreach (var key in source.Keys.ToArray())
            {
                destination[key] = source[key];
            }
        }

        /// <summary>
        /// Resets the values of the dictionary to the default value 
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="set">The set.</param>
        /// <param name="value">The value.</param>
        public static void ResetValues<TKey, TValue>(this IDictionary<TKey, TValue> set, TValue value = default)
        {
            // Keys are copied first because assigning through the indexer while enumerating Keys
            // would invalidate the enumerator on Dictionary.
            foreach (var key in set.Keys.ToArray())
            {
                set[key] = value;
            }
        }

        /// <summary>
        /// Gets a value with the specified key in the supplied dictionary
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="source">The source dictionary.</param>
        /// <param name="key">The key of the item to be retrieved.</param>
        /// <returns>The value in the dictionary, if the specified key exists.</returns>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key)
        {
            // A null key returns the default instead of letting TryGetValue throw.
            if (key is null || !source.TryGetValue(key, out var value))
            {
                return default;
            }

            return value;
        }

        /// <summary>
        /// Compares the source <see cref="IDictionary{TKey, TValue}"/> with the supplied <paramref name="destination"/>
        /// <see cref="IDictionary{TKey, TValue}"/> and adds to this destination all values that are found in this source.
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="destination">The destination.</param>
        public static void CopyTo<TKey, TValue>(this IDictionary<TKey, TValue> source,
            IDictionary<TKey, TValue> destination)
        {
            // Where is evaluated lazily during the loop, so if source and destination are the same
            // dictionary the Add modifies the collection being filtered. Existing destination
            // entries are never overwritten.
            foreach (var value in source.Where(value => !destination.ContainsKey(value.Key)))
            {
                destination.Add(value);
            }
        }

        /// <summary>
        /// Tries the reverse lookup.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        /// <param name="keys">The keys.</param>
        /// <returns><c>true</c> if reverse lookup was successfull, <c>false</c> otherwise.</returns>
        public static bool TryReverseLookup<TKey, TValue>(this IDictionary<TKey, TValue> source, TValue target,
            out IEnumerable<TKey> keys)
        {
            // The query is lazy: Count() runs it once here and every enumeration of keys by the
            // caller runs it again, so later changes to source show up in keys. A null stored
            // value throws NullReferenceException when reached, since Equals is called on the
            // value, not on target.
            keys = source.Where(item => item.Value.Equals(target)).Select(item => item.Key);
            return keys.Count() != 0;
        }

        /// <summary>
        /// Returns a readonly view of the supplied dictionary
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="dictionary">The dictionary to be wrapped as a <see cref="ReadOnlyDictionary{TKey, TValue}" />.</param>
        /// <returns>A <see cref="ReadOnlyDictionary{TKey, TValue}" /> instance containing the same items and behavior
        /// as the original <see cref="IDictionary{TKey, TValue}"/> reference supplied.</returns>
        public static ReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(
            this IDictionary<TKey, TValue> dictionary)
        {
            // The wrapper is a view: later changes to the dictionary are visible through it.
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }

        /// <summary>
        /// Adds or updates an Key/Value pair <see cref="IDictionary{TKey, TValue}" /> in the list
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            if (source.ContainsKey(key))
            {
                source[key] = value;
            }
            else
            {
                source.Add(key, value);
            }
        }

        /// <summary>
        /// Does the source dictionary NOT contain the specified key?
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if dictionary does NOT have key, <c>false</c> otherwise.</returns>
        public static bool DoesNotContainKey<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key) =>
            !source.ContainsKey(key);

        /// <summary>
        /// Create a new Dictionary where values of the left Dictionary override the right one
        /// from here: https://stackoverflow.com/questions/4243042/c-sharp-merging-dictionaries 
        /// "Merge" the current dictionary with a others (that can have duplicate keys). Values of the left Dictionary override the right.
        /// </summary>
        /// <typeparam name="K">Dictionary key.</typeparam>
        /// <typeparam name="V">Dictionary value.</typeparam>
        /// <typeparam name="T">Type of new Dictionary.</typeparam>
        /// <param name="me">Dictionary to start with as the left hand Dictionary.</param>
        /// <param name="others">A non-null, non-empty set of Dictionaries whose values will be combined.</param>
        /// <returns>able T.</returns>
        public static T MergeLeft<T, K, V>(
            this T me,
            params IDictionary<K, V>[] others)
            where T : IDictionary<K, V>, new()
        {
            // The result is always a new instance; me and others are never modified.
            var newMap = new T();

            // ReSharper disable once PossibleMultipleEnumeration
            foreach (var src in (new List<IDictionary<K, V>> {me}).Concat(others))
            {
                foreach (var p in src)
                {
                    // A key already taken from an earlier map is kept, so left values win and
                    // duplicate keys across the maps do not throw.
                    if (!newMap.ContainsKey(p.Key))
                    {
                        newMap[p.Key] = p.Value;
                    }
                }
            }

            return newMap;
        }

        /// <summary>
        /// Adds a range of key/value pairs
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="dictionary">The dictionary the Key/Value pairs to be added.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> dictionary)
        {
            foreach (var pair in dictionary)
            {
                // Add throws on the first key already in source; pairs added before that stay
                // added.
                source.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Selects a one set of Dictionary keys with another values
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <returns>Dictionary{TKey, TResult}.</returns>
        /// <param name="source">The source.</param>
        /// <param name="valueFunction">The values.</param>
        /// <typeparam name="TResult">The type of the t result.</typeparam>
        public static Dictionary<TKey, TResult> SelectWhere<TKey, TValue, TResult>(this IDictionary<TKey, TValue> source, Func<KeyValuePair<TKey, TValue>, TResult> valueFunction)
        {
            return source.Aggregate(new Dictionary<TKey, TResult>(),
                (accumulator, kvp) =>
                {
                    var result = valueFunction(kvp);
                    // Null results are dropped, so the filter and the projection are the same
                    // call. For non-nullable value types this check never drops anything.
                    if (result is not null)
                    {
                        // Add throws if a key repeats, which cannot happen here since keys come
                        // from one dictionary.
                        accumulator.Add(kvp.Key, result);
                    }
                    return accumulator;
                });
        }

        /// <summary>
        /// Selects a one set of Dictionary keys with another keys and values
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <returns>Dictionary{TResultKey, TResult}.</returns>
        /// <param name="source">The source.</param>
        /// <param name="keyFunction">The keys.</param>
        /// <param name="valueFunction">The values.</param>
        /// <typeparam name="TResultKey">The type of the t result key.</typeparam>
        /// <typeparam name="TResult">The type of the t result.</typeparam>
        public static Dictionary<TResultKey, TResult> SelectWhere<TKey, TValue, TResultKey, TResult>(this IDictionary<TKey, TValue> source, Func<KeyValuePair<TKey, TValue>, TResultKey> keyFunction, Func<KeyValuePair<TKey, TValue>, TResult> valueFunction)
        {
            return source.Aggregate(new Dictionary<TResultKey, TResult>(),
                (accumulator, kvp) =>
                {
                    var result = valueFunction(kvp);
                    if (result is not null)
                    {
                        // Unlike the other overload, two pairs mapped to the same result key throw
                        // on Add. keyFunction runs only for pairs whose value is kept.
                        accumulator.Add(keyFunction(kvp), result);
                    }
                    return accumulator;
                });
        }

        /// <summary>
        /// Converts to ConcurrentDictionary.
        /// </summary>
        /// <typeparam name="TIncoming">The type of the t incoming.</typeparam>
        /// <typeparam name="TResultKey">The type of the t result key.</typeparam>
        /// <typeparam name="TResultValue">The type of the t result value.</typeparam>
        /// <returns>ConcurrentDictionary&lt;TResultKey, TResultValue&gt;.</returns>
        /// <param name="source">The source.</param>
        /// <param name="keySelector">The key selector.</param>
        /// <param name="valueSelector">The value selector.</param>
        public static ConcurrentDictionary<TResultKey, TResultValue> ToConcurrentDictionary<TIncoming, TResultKey, TResultValue>(this IEnumerable<TIncoming> source, Func<TIncoming, TResultKey> keySelector, Func<TIncoming, TResultValue> valueSelector)
        {
            // Duplicate keys from keySelector are handled by ToDictionaryWithCapacity before the
            // concurrent copy is made.
            return new ConcurrentDictionary<TResultKey, TResultValue>(source.ToDictionaryWithCapacity(keySelector, valueSelector));
        }

        /// <summary>
        /// Tries to get many.
        /// </summary>
        /// <typeparam name="TResultKey">The type of the t result key.</typeparam>
        /// <typeparam name="TResultValue">The type of the t result value.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="keys">The keys.</param>
        public static IEnumerable<TResultValue> TryGetMany<TResultKey, TResultValue>(
            this IDictionary<TResultKey, TResultValue> dictionary, ICollection<TResultKey> keys)
        {
            // Missing keys are skipped, so the result can be shorter than keys and gives no sign
            // of which were absent. This runs lazily, on enumeration.
            foreach (var key in keys)
            {
                if (dictionary.TryGetValue(key, out var value))
                {
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Is equal to.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="x">The source.</param>
        /// <param name="y">The destination.</param>
        /// <param name="check">Optional value comparison function.</param>
        /// <returns><c>true</c> if the collections are equal, <c>false</c> otherwise.</returns>
        public static bool IsEqualTo<TKey, TValue>(this IDictionary<TKey, TValue> x, IDictionary<TKey, TValue> y,
            Func<TValue, TValue, bool> check = null)
        {
            // Two nulls are equal here; the check below makes exactly one null unequal.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            // With equal counts, every key of x found in y means the key sets match, so the
            // one-way check below is enough.
            if (x.Count != y.Count)
            {
                return false;
            }

            if (check is null)
            {
                // The default comparison calls Equals on y's value and throws if that value is
                // null.
                check = (a, b) => a.Equals(b);
            }

            // The comparer receives y's value first and x's value second, which matters for
            // asymmetric comparers.
            return x.All((xkvp) => y.ContainsKey(xkvp.Key) && check(y[xkvp.Key], xkvp.Value));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions;

/// <summary>
/// Provides general extensions for collections
/// </summary>
public static partial class CollectionExtensions
{

    /// <summary>
    /// Checks if a collection is null or empty.
    /// </summary>
    /// <typeparam name="T">Entry type</typeparam>
    /// <param name="value">The collection.</param>
    /// <returns></returns>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> value) => value == null || !value.Any();

    /// <summary>
    /// Converts an enumerable to a queue.
    /// </summary>
    /// <typeparam name="T">Entry type</typeparam>
    /// <param name="value">The IEnumerable.</param>
    /// <returns></returns>
    public static Queue<T> ToQueue<T>(this IEnumerable<T> value)
    {
        return new Queue<T>(value);
    }

    /// <summary>
    /// Adds the specified privilege to the collection.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="privileges">The privileges.</param>
    public static void AddPrivilege<T>(this ISet<System.Guid> privileges) where T : Security.Privilege
    {
        privileges.Add(SecurityExtensions.GetPrivilegeId(typeof(T)));
    }

    /// <summary>
    /// Splits the items into chunks of the specified size.
    /// </summary>
    /// <typeparam name="T">Entry type</typeparam>
    /// <param name="items">The items.</param>
    /// <param name="size">The maximum size of each chunk.</param>
    /// <returns></returns>
    public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> items, int size)
    {
        if (size < 1)
            throw new ArgumentException("Size must be 1 or larger", nameof(size));

        var chunk = new List<T>();
        foreach (T item in items)
        {
            chunk.Add(item);
            if (chunk.Count == size)
            {
                yield return chunk;
                chunk = new List<T>();
            }
        }

        if (chunk.Count > 0)
            yield return chunk;
    }

    /// <summary>
    /// Removes a range of elements from the collection.
    /// </summary>
    /// <typeparam name="T">Entry type</typeparam>
    /// <param name="source">The collection.</param>
    /// <param name="index">The index of the first element to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    public static void RemoveRange<T>(this Collection<T> source, int index, int count)
    {
        for (int i = 0; i < count; i++)
        {
            source.RemoveAt(index);
        }
    }

    /// <summary>
    /// Performs the specified action on consecutive batches of the array.
    /// </summary>
    /// <typeparam name="T">Entry type</typeparam>
    /// <param name="source">The source array.</param>
    /// <param name="batchSize">The size of each batch.</param>
    /// <param name="batchAction">The action to perform on each batch.</param>
    public static void PerformActionOnBatches<T>(this T[] source, int batchSize, Action<T[]> batchAction)
    {
        int currentBatchSize = batchSize;
        int totalLength = source.Length;
        decimal batchCount = Math.Ceiling((decimal)totalLength / batchSize);

        for (int batchIndex = 0; batchIndex < batchCount; batchIndex++)
        {
            int startIndex = batchIndex * batchSize;
            if ((batchIndex + 1) * batchSize - 1 >= totalLength)
                currentBatchSize = totalLength % currentBatchSize;

            var batch = new T[currentBatchSize];
            Array.Copy(source, startIndex, batch, 0, currentBatchSize);
            batchAction(batch);
        }
    }
}

using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ReadonlyCollectionExtension
    {
        /// <summary>
        /// This extension method is useful to determine if a collection is null or empty
        /// </summary>
        /// <typeparam name="T">The type of collection.</typeparam>
        /// <param name="value">The value (collection).</param>
        /// <returns><c>true</c>, if the collection is null or empty, otherwise false.</returns>
        public static bool IsNullOrEmpty<T>(this IReadOnlyCollection<T> value)
        {
            // A null collection counts as empty, so callers need no separate null check.
            return value == null || value.Count == 0;
        }
    }
}

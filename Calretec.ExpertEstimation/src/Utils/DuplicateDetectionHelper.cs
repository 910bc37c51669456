/*
 * Finds keys repeated within one collection, and keys shared between an existing collection and a
 * new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Calretec.ExpertEstimation.Utils
{
    public static class DuplicateDetectionHelper
    {
        /// <summary>
        /// Keys are compared with TProperty's default equality. duplicates receives each key seen
        /// more than once, and the method returns true when that set is not empty.
        /// </summary>
        public static bool DetectDuplicatesInCollection<TItemType, TProperty>(IEnumerable<TItemType> items, Func<TItemType, TProperty> duplicateFunc, out HashSet<TProperty> duplicates)
        {
            duplicates = items
                .GroupBy(duplicateFunc)
                .Where(grouping => grouping.Count() > 1)
                .Select(grouping => grouping.Key)
                .ToHashSet();

            return duplicates.Any();
        }

        /// <summary>
        /// Keys on both sides are trimmed and matched ignoring case, so " Abc" existing and "abc "
        /// new yield "abc". Each match is returned once, taken from newItems, and nothing is
        /// evaluated until the result is enumerated.
        /// </summary>
        public static IEnumerable<string> DetectCommonItemsInExistingCollection<T>(IEnumerable<T> existingItems, IEnumerable<T> newItems, Func<T, string> duplicateFunc)
        {
            var exItemKeys = existingItems.Select(item => duplicateFunc(item).Trim());
            return
                newItems
                    .Select(item => duplicateFunc(item).Trim())
                    .Intersect(exItemKeys, StringComparer.OrdinalIgnoreCase);
        }
    }
}

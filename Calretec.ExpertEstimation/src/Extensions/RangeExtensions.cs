using Calretec.ExpertEstimation.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Aims to do extension functions with regards to Range objects.
    /// </summary>
    public static class RangeExtensions
    {
        /// <summary>
        /// Collapses consecutive ascending runs into ranges in input order; 1,2,3,5 yields
        /// [1-3],[5-5]. Unsorted or repeated input starts a new range at each break.
        /// </summary>
        public static IEnumerable<Range<int>> ToRanges(this IEnumerable<int> numbers)
        {
            Range<int>? range = null;
            foreach (int number in numbers)
            {
                if (range == null)
                    range = new Range<int>(number, number);
                else if (range.Value.End + 1 == number)
                    range = new Range<int>(range.Value.Start, number);
                else
                {
                    yield return range.Value;
                    range = new Range<int>(number, number);
                }
            }
            // Emits the final pending range; empty input yields nothing.
            if (range != null)
                yield return range.Value;
        }

        public static HashSet<int> NumbersFromRanges(this IEnumerable<Range<int>> numberRanges)
        {
            if (numberRanges == null)
                return null;

            // Count is End - Start + 1, so [2-4] gives 2,3,4. Overlapping ranges merge in the set.
            return numberRanges.SelectMany(r => Enumerable.Range(r.Start, r.End - (r.Start - 1))).ToHashSet();
        }

        /// <summary>
        /// Returns a string representing the range collection; if the start and end value are the same it will return only once.
        /// Example:
        ///     [0-0],[2-10] returns "0,2-10"
        /// </summary>
        /// <typeparam name="T">Type param for range inner types</typeparam>
        /// <param name="ranges">The range collection to turn to a is a string</param>
        /// <returns></returns>
        public static string AsString<T>(this IEnumerable<Range<T>> ranges) where T : System.IComparable<T>
        {
            var results = ranges.Select(r => r.StartEqualsEnd ? r.Start.ToString() : $"{r.Start}-{r.End}");
            return string.Join(",", results);
        }

        /// <summary>
        /// Compares the numbers covered, not the range boundaries, so [1-2],[3-4] equals [1-4]. Two
        /// nulls are equal.
        /// </summary>
        public static bool HasSameRange(this IEnumerable<Range<int>> set, IEnumerable<Range<int>> comparer)
        {
            if (set == null)
                return comparer == null;

            return comparer != null && set.NumbersFromRanges().SetEquals(comparer.NumbersFromRanges());
        }
    }
}

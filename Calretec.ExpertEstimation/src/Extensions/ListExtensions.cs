/*
 * Extension methods that change lists and collections in place, one item at a time, through the
 * interface's own Add, Insert and Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ListExtensions
    {
        #region IList<T> Extensions

        public static System.Collections.ObjectModel.ReadOnlyCollection<T> AsReadOnly<T>(this IList<T> list)
        {
            return new System.Collections.ObjectModel.ReadOnlyCollection<T>(list);
        }

        public static void AddRange<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            // ToArray takes a snapshot of the items first, so the target list can be passed as its
            // own source without being changed while it is enumerated; adding [1,2] to itself
            // gives [1,2,1,2].
            foreach (var item in items.ToArray()) // make a copy so it works when we're haing the same list passed (we're recursively adding items)
            {
                list.Add(item);
            }
        }

        public static void InsertRange<T>(this IList<T> list, int index, IEnumerable<T> items)
        {
            foreach (var item in items.ToArray())
            {
                // index++ puts each item after the one before it, so order is kept: inserting
                // [a,b] at 1 into [x,y] gives [x,a,b,y].
                list.Insert(index++, item);
            }
        }

        public static void RemoveRange<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            foreach (var item in items.ToArray())
            {
                list.Remove(item);
            }
        }

        public static void Remove<T>(this ICollection<T> list, Func<T, bool> where)
        {
            // Matches are collected into an array first, so the list is not changed while Where is
            // still reading it.
            list.RemoveRange(list.Where(where).ToArray());
        }

        public static void ReplaceWith<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            // The copy is taken before Clear, so items may be a view over this same list.
            var copy = items.ToArray();
            list.Clear();
            list.AddRange(copy);
        }

        public static bool ReplaceAndUpdateWith<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            var updatedValues = items.ToArray();
            // Except uses default equality and yields distinct items: list [1,2] with items [2,3]
            // removes 1, adds 3 and returns true.
            var itemsToAdd = updatedValues.Except(list).ToList();
            var itemsToRemove = list.Except(updatedValues).ToList();

            list.RemoveRange(itemsToRemove);
            list.AddRange(itemsToAdd);

            return itemsToAdd.Any() || itemsToRemove.Any();
        }

        public static IList<T> Swap<T>(this IList<T> list, int indexA, int indexB)
        {
            var tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
            return list;
        }

        #endregion
    }
}

/*
 * Follows parent-child links in which each item's ParentId names another item's Id. Descendants
 * are gathered depth-first, either by rescanning the whole sequence at each level or from a
 * dictionary grouped by parent id with an optional cache. Ancestors, and the top item below a
 * given id, are found by climbing ParentId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public class Finder<TItem> : IFinder<TItem> where TItem : IIdentifiable, IHaveAParent
    {
        /// <summary>
        /// Direct children come first, then each child's subtree in turn: if A has children B and
        /// C, and B has D, the result for A is B, C, D.
        /// </summary>
        public List<TItem> GetDescendants(Guid itemId, IEnumerable<TItem> allItems)
        {
            var descendants = new List<TItem>();
            var directDescendants = allItems.Where(f => f.ParentId == itemId).ToArray();
            descendants.AddRange(directDescendants);

            directDescendants.ForEach(c =>
                descendants.AddRange(GetDescendants(c.Id, allItems)));

            return descendants;
        }

        /// <summary>
        /// A missing key means no children. When cache is given, each list is stored and later
        /// returned as the same instance, which callers share.
        /// </summary>
        public List<TItem> GetDescendantsEx(Guid itemId,
            Dictionary<Guid, TItem[]> allItemsByParentId,
            Dictionary<Guid, List<TItem>> cache = null)
        {
            if (cache != null && cache.ContainsKey(itemId))
            {
                return cache[itemId];
            }

            var descendants = new List<TItem>();
            if (allItemsByParentId.TryGetValue(itemId, out var directDescendants))
            {
                descendants.AddRange(directDescendants);
                directDescendants.ForEach(c =>
                    descendants.AddRange(GetDescendantsEx(c.Id, allItemsByParentId, cache)));
            }

            if (cache != null)
            {
                cache[itemId] = descendants;
            }

            return descendants;
        }

        /// <summary>
        /// The nearest parent comes first, and the walk stops when no item has the wanted Id. A
        /// null item gives an empty list.
        /// </summary>
        public List<TItem> GetAncestors(TItem item, IEnumerable<TItem> allItems)
        {
            var ancestors = new List<TItem>();

            if (item == null)
            {
                return ancestors;
            }

            var parent = allItems.FirstOrDefault(i => i.Id == item.ParentId);
            if (parent != null)
            {
                ancestors.Add(parent);
                ancestors.AddRange(GetAncestors(parent, allItems));
            }

            return ancestors;
        }

        public List<Guid> GetDescendantsIds(Guid itemId, IEnumerable<TItem> allItems)
          => GetDescendants(itemId, allItems).Select(i => i.Id).ToList();

        /// <summary>
        /// Climbs until an item's ParentId equals grandParentId and returns that item, so a child
        /// directly under grandParentId is returned itself. If the chain breaks first, the highest
        /// item reached is returned.
        /// </summary>
        public TItem GetBaseParentModel(TItem child, IEnumerable<TItem> allItems, Guid grandParentId)
        {
            TItem currentFolder = child;
            while (currentFolder.ParentId != grandParentId)
            {
                var previousFolder = currentFolder;
                currentFolder = allItems.FirstOrDefault(i => i.Id == currentFolder.ParentId);
                if (currentFolder is null)
                {
                    return previousFolder;
                }
            }

            return currentFolder;
        }
    }
}

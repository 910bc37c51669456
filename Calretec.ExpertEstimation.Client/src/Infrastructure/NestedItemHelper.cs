/*
 * Computes how many levels deep a parent/child tree of items goes, counting top-level items as
 * depth 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public static class NestedItemHelper
    {
        public static int GetMaxDepth<T>(IEnumerable<T> items)
            where T : IHaveAParent, IIdentifiable
        {
            var itemArray = items.ToArray();
            if (!itemArray.Any()) return 1;
            // Items are grouped by ParentId, so an item's children are found by looking up its Id.
            // Items whose ParentId is Guid.Empty are the roots.
            var itemsByParentId = itemArray.GroupBy(i => i.ParentId).Select(g => new {ParentId = g.Key, Children = g.ToArray()}).ToDictionary(i => i.ParentId, i => i.Children);
            //There are nested items, but no root objects exists.
            if (!itemsByParentId.ContainsKey(Guid.Empty)) return 1;
            int maxDepth = 1;
            // Example: root A, B under A and C under B give depths 1, 2 and 3, so 3 is returned.
            // Items that can't be reached from a root are never counted.
            GetMaxDepth(itemsByParentId[Guid.Empty], 1, itemsByParentId, ref maxDepth);
            return maxDepth;
        }

        private static void GetMaxDepth<T>(IEnumerable<T> items, int currentDepth, IDictionary<Guid, T[]> itemsByParentId, ref int maxDepth)
            where T : IHaveAParent, IIdentifiable
        {
            foreach (var item in items)
            {
                if (maxDepth < currentDepth) maxDepth = currentDepth;
                if (itemsByParentId.ContainsKey(item.Id))
                    GetMaxDepth(itemsByParentId[item.Id], checked(currentDepth + 1), itemsByParentId, ref maxDepth);
            }
        }
    }
}

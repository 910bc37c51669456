/*
 * Returns the given ids together with every id that depends on them, directly or through a chain.
 * A map from each child id to the getParentId values of the items listing that child is built
 * once, then walked recursively from each starting id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Utils
{
    public static class DependantFinder
    {
        public static ISet<Guid> FindDepending<T>(IEnumerable<T> items, ISet<Guid> idsToFindDependingOn, Func<T, IEnumerable<Guid>> getChildrenIds, Func<T, Guid> getParentId)
        {
            var map = items
                .Select(p => new { p, pid = getParentId(p) })
                .SelectMany(a => getChildrenIds(a.p), (a, cid) => new { ChildId = cid, ParentId = a.pid })
                .GroupBy(x => x.ChildId)
                .ToDictionary(i => i.Key, i => i.Select(r => r.ParentId).ToArray());

            // Example: if an item whose getParentId is A lists child C, the map holds C -> [A], so
            // starting from C yields C, then A, then whatever lists A. The HashSet drops ids
            // reached along more than one path.
            var results = FindDependingUsingMap(idsToFindDependingOn, map);

            return results.ToHashSet();
        }

        private static IEnumerable<Guid> FindDependingUsingMap(IEnumerable<Guid> ids, Dictionary<Guid, Guid[]> map)
        {
            foreach (var id in ids)
            {
                yield return id;
                if (map.TryGetValue(id, out var parentIds))
                {
                    foreach (var result in FindDependingUsingMap(parentIds, map))
                    {
                        yield return result;
                    }
                }
            }
        }
    }
}

/*
 * Helpers for cost schedule items linked into a tree by ParentId: they group items by parent, pair
 * items with known calculation results by Id, and walk down the tree. TextOnly items act as
 * headings, so the walk continues through them but does not descend into items of other modes.
 * Each public child query first builds a ParentId index and then calls the same private recursive
 * walk.
 */
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators
{
    public static class ScheduleItemExtensions
    {
        /// <summary>
        /// Returns true only when the item was appended. A null item, or one the list already
        /// contains by Equals, returns false and leaves the list unchanged. A null list throws.
        /// </summary>
        public static bool AddUnique<TScheduleItem>(this List<TScheduleItem> list, TScheduleItem item) where TScheduleItem : ICostScheduleItem
        {
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            if (item == null)
            {
                return false;
            }

            if (list.Contains(item))
            {
                return false;
            }

            list.Add(item);
            return true;
        }

        /// <summary>
        /// Pairs each item with the known result that has the same Id. An item with no matching
        /// result gets the result type's default value, and results whose Id matches no item are
        /// dropped.
        /// </summary>
        public static IDictionary<System.Guid, CostScheduleItemCalculationContextReference<TItem, TItemResult>> CreateItemReferences<TItem, TItemResult>(this IEnumerable<TItem> items, IEnumerable<TItemResult> knownResults) 
            where TItem : ICostScheduleItem where TItemResult : ICostScheduleItemCalculationResult
        {
            var resultLookup = knownResults.ToDictionaryWithCapacity(kr => kr.Id);
            return items.ToDictionaryWithCapacity(k => k.Id,
                v =>
                {
                    var matchedResult = resultLookup.GetValueOrDefault(v.Id);
                    return new CostScheduleItemCalculationContextReference<TItem, TItemResult>(v, matchedResult);
                });
        }


        /// <summary>
        /// Items in each group keep their input order. Root items are grouped under whatever
        /// ParentId they carry rather than being skipped.
        /// </summary>
        public static IDictionary<System.Guid, TCostScheduleItemType[]> GetItemsByParentId<TCostScheduleItemType>(this IEnumerable<TCostScheduleItemType> items)
            where TCostScheduleItemType : ICostScheduleItem
        {
            return items.GroupBy(csi => csi.ParentId)
                .Select(g => new
                {
                    ParentId = g.Key,
                    Children = g.ToArray()
                }).ToDictionaryWithCapacity(i => i.ParentId, i => i.Children);
        }

        public static IDictionary<System.Guid, TCostScheduleItemType[]> GetItemsByEffectiveParentId<TCostScheduleItemType>(this ICollection<TCostScheduleItemType> items)
            where TCostScheduleItemType : ICostScheduleItem
        {
            return items.GroupBy(csi => csi.EffectiveParentId)
                .Select(g => new
                {
                    EffectiveParentId = g.Key,
                    Children = g.ToArray()
                }).ToDictionaryWithCapacity(i => i.EffectiveParentId, i => i.Children);
        }

        /// <summary>
        /// The keys are the parent items themselves, taken from itemLookup. A group is kept only
        /// when its parent id is non-empty, present in itemLookup, and belongs to a TextOnly item,
        /// so children of ordinary or unknown parents are left out.
        /// </summary>
        public static IDictionary<TCostScheduleItemType, TCostScheduleItemType[]> GetItemsByHeading<TCostScheduleItemType>(this IEnumerable<TCostScheduleItemType> items, IDictionary<System.Guid,TCostScheduleItemType> itemLookup)
            where TCostScheduleItemType : ICostScheduleItem
        {
            return items.GroupBy(csi => csi.ParentId)
                .Select(g => new
                {
                    ParentId = g.Key,
                    Children = g.ToArray()
                })
                .Where(i => i.Children.Any())
                .Where(i=>i.ParentId != System.Guid.Empty && itemLookup.ContainsKey(i.ParentId))
                .Where(i=>itemLookup[i.ParentId].Mode == CostScheduleItemMode.TextOnly)
                .ToDictionary(i => itemLookup[i.ParentId], i => i.Children);
        }

        /// <summary>
        /// Starts from every item sharing the given item's ParentId, including the item itself, and
        /// adds the item's direct children through Union. It then expands TextOnly entries through
        /// their descendants. For example, with siblings X and Y, where X has child Z and none is
        /// TextOnly, asking for X yields X, Y, Z.
        /// </summary>
        public static IEnumerable<ICostScheduleItem> GetFutureEffectiveChildrenForOutdent(this IEnumerable<ICostScheduleItem> items, ICostScheduleItem item)
        {
            var itemsByParentId = items.GetItemsByParentId();

            var topLevelItems = items.Where(i => i.ParentId == item.ParentId);
            var results = new List<ICostScheduleItem>();


            var originalItemSiblingsAndChildren = topLevelItems;
            if (itemsByParentId.ContainsKey(item.Id))
            {
                originalItemSiblingsAndChildren = topLevelItems.Union(itemsByParentId[item.Id]);
            }
            
            GetEffectiveChildren(originalItemSiblingsAndChildren, itemsByParentId, results);
            
            return results;
        }

        /// <summary>
        /// Returns an empty sequence when the item has no children in items. Otherwise it returns
        /// the direct children in input order, each TextOnly child followed immediately by its own
        /// effective children.
        /// </summary>
        public static IEnumerable<ICostScheduleItem> GetEffectiveChildren(this IEnumerable<ICostScheduleItem> items, ICostScheduleItem item)
        {
            var itemsByParentId = items.GetItemsByParentId();
            if (!itemsByParentId.ContainsKey(item.Id))
            {
                return Enumerable.Empty<ICostScheduleItem>();
            }

            var result = itemsByParentId[item.Id];
            List<ICostScheduleItem> results = new List<ICostScheduleItem>();
            
            GetEffectiveChildren(result,itemsByParentId,results);

            return results;
        }

        /// <summary>
        /// Walks depth-first: each item is appended before its children, and only TextOnly items
        /// are descended into. For example, children A and B, where A is TextOnly with child C,
        /// produce A, C, B.
        /// </summary>
        private static void GetEffectiveChildren(IEnumerable<ICostScheduleItem> items, IDictionary<System.Guid, ICostScheduleItem[]> itemsByParentId, ICollection<ICostScheduleItem> results)
        {
            foreach (var item in items)
            {
                results.Add(item);
                if (item.Mode == CostScheduleItemMode.TextOnly && itemsByParentId.ContainsKey(item.Id))
                {
                    GetEffectiveChildren(itemsByParentId[item.Id], itemsByParentId, results);
                }
            }
        }
    }
}

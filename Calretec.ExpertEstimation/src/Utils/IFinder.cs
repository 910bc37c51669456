/*
 * Declares tree walks over items that know their parent: descendants, ancestors, descendant ids
 * and a base parent, most of them searching a flat sequence of all items.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public interface IFinder<TItem> where TItem : IIdentifiable
                                                 , IHaveAParent
    {
        /// <summary>
        /// Takes items already grouped by parent id, plus an optional cache dictionary that
        /// defaults to null.
        /// </summary>
        List<TItem> GetDescendantsEx(Guid itemId, Dictionary<Guid, TItem[]> allItemsByParentId,
            Dictionary<Guid, List<TItem>> cache = null);

        List<TItem> GetDescendants(Guid itemId, IEnumerable<TItem> allItems);
        List<TItem> GetAncestors(TItem item, IEnumerable<TItem> allItems);
        List<Guid> GetDescendantsIds(Guid itemId, IEnumerable<TItem> allItems);
        TItem GetBaseParentModel(TItem child, IEnumerable<TItem> allItems, Guid grandParentId);
    }
}

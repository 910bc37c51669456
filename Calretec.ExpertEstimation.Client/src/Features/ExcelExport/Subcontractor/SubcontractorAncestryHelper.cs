using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor
{
    /// <summary>
    /// Finds the heading items above direct cost schedule items.
    /// </summary>
    public static class SubcontractorAncestryHelper
    {
        /// <summary>
        /// The ids of every ancestor of the given items, up to the root, each once. An ancestor
        /// the provider doesn't hold ends the walk.
        /// </summary>
        public static ISet<Guid> GetParentIds(IDirectCostScheduleProvider directCostScheduleProvider, ISet<Guid> itemIds)
        {
            var parentIds = new HashSet<Guid>();
            foreach (var itemId in itemIds)
            {
                if (!directCostScheduleProvider.ItemsById.TryGetValue(itemId, out var item))
                {
                    continue;
                }

                var parentId = item.EffectiveParentId;
                while (parentId != Guid.Empty && parentIds.Add(parentId) &&
                       directCostScheduleProvider.ItemsById.TryGetValue(parentId, out var parent))
                {
                    parentId = parent.EffectiveParentId;
                }
            }

            return parentIds;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    /// <summary>
    /// Works out each schedule item's parents from the schedule's order: an item's parent is the
    /// nearest item above it, one ancestry level up, that has children.
    /// </summary>
    public static class SubcontractorAncestryHelper
    {
        /// <summary>
        /// An item's parents, outermost first, and its depth (the number of parents).
        /// </summary>
        public sealed class AncestryInfo
        {
            public AncestryInfo(IReadOnlyList<CostScheduleItemDataModel> parents)
            {
                Parents = parents;
            }

            public IReadOnlyList<CostScheduleItemDataModel> Parents { get; }

            public int Depth => Parents.Count;
        }

        /// <summary>
        /// One entry per schedule item, keyed by its id. Only items in parentItemIds can be
        /// parents.
        /// </summary>
        public static Dictionary<Guid, AncestryInfo> BuildVirtualAncestryFromSchedule(
            IEnumerable<CostScheduleItemDataModel> scheduleItems,
            ISet<Guid> parentItemIds)
        {
            var ancestryById = new Dictionary<Guid, AncestryInfo>();
            var openParents = new List<CostScheduleItemDataModel>();

            foreach (var item in scheduleItems.OrderBy(i => i.LineNumber))
            {
                // Parents at this item's level or deeper have ended above it.
                while (openParents.Count > 0 && openParents[openParents.Count - 1].AncestryDepth >= item.AncestryDepth)
                {
                    openParents.RemoveAt(openParents.Count - 1);
                }

                ancestryById[item.Id] = new AncestryInfo(openParents.ToArray());

                if (parentItemIds.Contains(item.Id))
                {
                    openParents.Add(item);
                }
            }

            return ancestryById;
        }
    }
}

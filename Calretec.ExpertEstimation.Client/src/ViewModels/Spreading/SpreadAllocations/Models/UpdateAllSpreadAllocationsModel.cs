using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Models
{
    /// <summary>
    /// The allocations of one hidden direct or overhead item to set in one go: the new share per
    /// direct item id (null = not allocated) and the shares they replace, which the undo sets back.
    /// </summary>
    public class UpdateAllSpreadAllocationsModel
    {
        public Guid Id { get; set; }

        public CostScheduleItemWeighting ItemWeighting { get; set; }

        public ItemAllocationType AllocationType { get; set; }

        public IDictionary<Guid, decimal?> NewAllocations { get; set; } = new Dictionary<Guid, decimal?>();

        public IDictionary<Guid, decimal?> OldAllocations { get; set; } = new Dictionary<Guid, decimal?>();

        /// <summary>
        /// The same item with old and new allocations swapped.
        /// </summary>
        public UpdateAllSpreadAllocationsModel CreateUndo()
        {
            return new UpdateAllSpreadAllocationsModel
            {
                Id = Id,
                ItemWeighting = ItemWeighting,
                AllocationType = AllocationType,
                NewAllocations = OldAllocations,
                OldAllocations = NewAllocations
            };
        }
    }
}

/*
 * Fact listing direct items whose data was updated, held as a sequence that is fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemsUpdated : ProjectRelatedFact
    {
        public DirectCostScheduleItemsUpdated(Guid projectId, IEnumerable<IDirectCostScheduleItem> updatedItems) : 
            base(projectId)
        {
            UpdatedItems = updatedItems;
        }

        /// <summary>
        /// The sequence is not copied, so later changes to the source collection show through this
        /// property.
        /// </summary>
        public IEnumerable<IDirectCostScheduleItem> UpdatedItems { get; private set; }
    }
}

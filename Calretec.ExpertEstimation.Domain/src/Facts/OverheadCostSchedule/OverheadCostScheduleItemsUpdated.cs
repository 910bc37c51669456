/*
 * Records updated overhead cost schedule items. The sequence is stored as given, so a deferred
 * query runs again on every enumeration.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemsUpdated : ProjectRelatedFact
    {
        public OverheadCostScheduleItemsUpdated(Guid projectId, IEnumerable<IOverheadCostScheduleItem> updatedItems) : base(projectId)
        {
            UpdatedItems = updatedItems;
        }

        public IEnumerable<IOverheadCostScheduleItem> UpdatedItems { get; set; }
    }
}

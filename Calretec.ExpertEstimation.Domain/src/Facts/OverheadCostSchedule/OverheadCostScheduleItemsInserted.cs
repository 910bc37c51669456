/*
 * Records overhead cost schedule items inserted into a project. The sequence is stored without
 * being materialized, so a lazy source runs again on every enumeration.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemsInserted : ProjectRelatedFact
    {
        public OverheadCostScheduleItemsInserted(Guid projectId, IEnumerable<IOverheadCostScheduleItem> insertedItems) : base(projectId)
        {
            InsertedItems = insertedItems;
        }

        public IEnumerable<IOverheadCostScheduleItem> InsertedItems { get; set; }
    }
}

/*
 * Fact recording that a direct cost schedule item's cost estimate was updated, carrying the item
 * itself rather than a before-and-after pair.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemCostEstimateUpdated : ProjectRelatedFact
    {
        public DirectCostScheduleItemCostEstimateUpdated(Guid projectId, IDirectCostScheduleItem costScheduleItem) : 
            base(projectId)
        {
            CostScheduleItem = costScheduleItem;
        }

        public IDirectCostScheduleItem CostScheduleItem { get; set; }
    }
}

/*
 * Records an updated cost estimate on one overhead cost schedule item. The item is held through
 * its interface and stays publicly settable.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemCostEstimateUpdated : ProjectRelatedFact
    {
        public OverheadCostScheduleItemCostEstimateUpdated(Guid projectId, IOverheadCostScheduleItem costScheduleItem) : base(projectId)
        {
            CostScheduleItem = costScheduleItem;
        }

        public IOverheadCostScheduleItem CostScheduleItem { get; set; }
    }
}

/*
 * Records a state change on a direct cost schedule item with the prior CostScheduleItemState;
 * being an enum, it is copied and stays fixed while the referenced item may change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemItemStateChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemItemStateChanged(Guid projectId, IDirectCostScheduleItem item, CostScheduleItemState previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public CostScheduleItemState PreviousValue { get; set; }
    }
}

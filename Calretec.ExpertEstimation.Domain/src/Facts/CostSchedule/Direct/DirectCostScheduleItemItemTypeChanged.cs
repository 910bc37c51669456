/*
 * Records a type change on a direct cost schedule item with the prior CostScheduleItemType; being
 * an enum, it is copied and stays fixed while the referenced item may change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemItemTypeChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemItemTypeChanged(Guid projectId, IDirectCostScheduleItem item, CostScheduleItemType previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public CostScheduleItemType PreviousValue { get; set; }
    }
}

/*
 * Records a weighting change on a direct cost schedule item with the prior
 * CostScheduleItemWeighting; being an enum, it is copied and stays fixed while the referenced item
 * may change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemItemWeightingChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemItemWeightingChanged(Guid projectId, IDirectCostScheduleItem item, CostScheduleItemWeighting previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public CostScheduleItemWeighting PreviousValue { get; set; }
    }
}

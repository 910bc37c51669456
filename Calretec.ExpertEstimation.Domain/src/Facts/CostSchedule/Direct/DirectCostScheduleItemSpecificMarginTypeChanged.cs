/*
 * Records a specific margin type change on a direct cost schedule item, keeping the prior
 * MarginType; the enum is copied, so it stays fixed while the referenced item may change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemSpecificMarginTypeChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemSpecificMarginTypeChanged(Guid projectId, IDirectCostScheduleItem item,
            MarginType previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public MarginType PreviousValue { get; set; }
    }
}

/*
 * Records a change to a direct cost schedule item's specific apply-margin item type, keeping the
 * prior ApplyMarginToItemType; the enum is copied, so it stays fixed while the referenced item may
 * change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemSpecificApplyMarginItemTypeChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemSpecificApplyMarginItemTypeChanged(Guid projectId, IDirectCostScheduleItem item, ApplyMarginToItemType previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public ApplyMarginToItemType PreviousValue { get; set; }
    }
}

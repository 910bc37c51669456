/*
 * Records an italics change on a direct cost schedule item; the prior bool is copied, while Item
 * is a live reference that shows the item's state when read.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemItalicsChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemItalicsChanged(Guid projectId, IDirectCostScheduleItem item, bool previousValue)
            : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public bool PreviousValue { get; set; }
    }
}

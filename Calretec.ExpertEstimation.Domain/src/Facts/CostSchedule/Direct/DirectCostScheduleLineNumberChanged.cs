/*
 * Records a line number change on a direct cost schedule item, keeping the prior number as an int
 * named PreviousLineNumber rather than the PreviousValue the sibling facts use.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleLineNumberChanged : ProjectRelatedFact
    {
        public DirectCostScheduleLineNumberChanged(Guid projectId, IDirectCostScheduleItem item, int previousLineNumber) : base(projectId)
        {
            Item = item;
            PreviousLineNumber = previousLineNumber;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public int PreviousLineNumber { get; set; }
    }
}

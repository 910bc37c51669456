/*
 * Records that a direct cost schedule item's quoted flag changed, keeping the item by reference
 * and the prior bool by value.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemIsQuotedChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemIsQuotedChanged(Guid projectId, IDirectCostScheduleItem item, bool previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; private set; }

        /// <summary>
        /// Publicly settable, unlike Item, which only the constructor sets.
        /// </summary>
        public bool PreviousValue { get; set; }
    }
}

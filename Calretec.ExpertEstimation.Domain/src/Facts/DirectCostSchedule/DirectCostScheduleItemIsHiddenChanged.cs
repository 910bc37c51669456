/*
 * Fact recording a change to a direct item's hidden flag; it keeps the item and stores no previous
 * value.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemIsHiddenChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemIsHiddenChanged(Guid projectId, IDirectCostScheduleItem item) : 
            base(projectId)
        {
            Item = item;
        }

        public IDirectCostScheduleItem Item { get; private set; }
    }
}

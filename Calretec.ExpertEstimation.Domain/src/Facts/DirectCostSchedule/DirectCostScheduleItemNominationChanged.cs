/*
 * Fact recording a change to a direct item's nomination, carrying the affected item; no earlier
 * nomination value is stored.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemNominationChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemNominationChanged(Guid projectId, IDirectCostScheduleItem directCostScheduleItem) : 
            base(projectId)
        {
            DirectCostScheduleItem = directCostScheduleItem;
        }

        public IDirectCostScheduleItem DirectCostScheduleItem { get; set; }
    }
}

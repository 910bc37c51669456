/*
 * Records a resource change on a direct cost schedule item; the prior resource is a nullable Guid,
 * so the prior value may be null, and it is copied rather than referenced.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemResourceChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemResourceChanged(Guid projectId, IDirectCostScheduleItem item, Guid? previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public Guid? PreviousValue { get; set; }
    }
}
